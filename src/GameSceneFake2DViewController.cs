/*
 * Instead of only hiding on a background click or a matching purchase, asks the control center to
 * show targetView.
 */
using UnityEngine;

public class GameSceneFake2DViewController : BaseFake2DViewController
{
    public BaseViewController targetView;
    public BaseViewControlCenter controlCenter;

    protected override void OnBgClickOrPurchasedCallBack()
    {
        controlCenter.ShowTargetView(targetView);
    }
}
