/*
 * Scroll view listing all stages. Presenting records the direction in forward, builds the items
 * and centres on the current tank's stage, or on fixed position 0 when LocateAtRandomButton was
 * set. Hiding re-initialises the items so their delays use the backward timing. It also plays the
 * movie button and, for non-VIP players, the energy view alongside.
 */
using UnityEngine;

public class StageViewController : BaseScrollViewController
{
	public static bool forward;

    private static bool locateAtRandomButton = false;

    public BasePlayTween movieButton;
    public BasePlayTween energyView;

    [SerializeField]
    private BaseViewControlCenter viewControlCenter;
    [SerializeField]
    private BaseViewController introTankViewVC;
    
    public  static StageViewController instance;

    /// <summary>
    /// One-shot flag: reading returns the value and clears it, so a request applies to a single
    /// presentation.
    /// </summary>
    public static bool LocateAtRandomButton
    {
        get
        {
            bool b = locateAtRandomButton;
            locateAtRandomButton = false;
            return b;
        }
        set
        {
            locateAtRandomButton = value;
        }
    }

	void Awake()
	{
		instance = this;
	}
	
	public override void PresentView(bool present)
	{
		// Set first, because stage items read it for their delays.
		forward = present;

		int length;

		if (present)
		{
            length = DataBaseController.GetStageCount();

			InitItemListWithCount(length);

            if (LocateAtRandomButton)
            {
                LocateAtStaticIndexItem(0);
            }
            else
            {
                // The stage index equals the tank's enum value.
                LocateAtIndexItem((int)TankWorldBase.CurrentTank);
            }
		}
		else
		{
			for (int i = 0, iEnd = items.Count; i < iEnd; i++)
			{
				items[i].InitWithIndex(i);
			}
		}

        movieButton.PlayTween(present);


        if (!TankWorldBase.IsVIP)
        {
            if (energyView != null)
            {
                energyView.PlayTween(present);
            } 
        }


		base.PresentView(present);
	}

    /// <summary>
    /// Called after the alert for a locked stage.
    /// </summary>
    public void PresentIntroTankView()
    {
        viewControlCenter.ShowTargetView(introTankViewVC);
    }
}
