/*
 * On click, asks its control center to hide the current view and show the target view.
 */
using UnityEngine;

public class GoToViewButton : BasePlayTween
{
	public BaseViewController targetView;
	public BaseViewControlCenter controlCenter;

    void OnClick() {
        ShowTargetView();   
    }

    public virtual void ShowTargetView() {
        controlCenter.ShowTargetView(targetView);
    }
}
