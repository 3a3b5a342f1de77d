/*
 * Shows the seven daily bonus buttons, gives each one its index once, and centers the scroll list
 * on the current streak day.
 */
using UnityEngine;

public class DailyBonusViewController : BaseScrollViewController {

    public const int MAX_DAILY_BONUS_COUNT = 7;
    public DailyBonusLogDayView logDayView;
    private bool inited;

    public override void PresentView(bool present)
    {
        if (present)
        {
            //must do this, cause several init
            InitItemListWithCount(0);
            Init();
        }
        logDayView.PresentView(present);
        base.PresentView(present);
        if (present)
        {
            // continuousLogDay indexes staticItems directly, so it must be below their count.
            int continuousLogDay = DailyBonusController.continuousLogDay;
            //center's last one(day is from 1 to 7)
            staticItems[continuousLogDay].GetComponent<UICenterOnClick>().Center();
        }
    }

    //must do this
    private void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        for (int i = 0, imax = staticItems.Length; i < imax; ++i)
        {
            // Every static item must be a DailyBonusButton; any other type casts to null and fails
            // at InitWithIndex.
            DailyBonusButton db = staticItems[i] as DailyBonusButton;
            db.InitWithIndex(i);
        }
    }
}
