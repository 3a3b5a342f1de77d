/*
 * Keeps one active view, hiding the current view before presenting a new one and remembering the
 * old one as lastViewController.
 */
using UnityEngine;

public class BaseViewControlCenter : TankWorldBase {
	
	public BaseViewController currentActiveViewController;
    [HideInInspector]
	public BaseViewController lastViewController;

	public void ShowTargetView(BaseViewController targetView){
		// Re-showing the same view is skipped only while it is presented, so a hidden current view
		// can be shown again.
		if(currentActiveViewController == targetView && currentActiveViewController.Presented){
			return;
		}
		lastViewController = currentActiveViewController;
		if(currentActiveViewController != null){
			currentActiveViewController.PresentView(false);
		}
		currentActiveViewController = targetView;
		targetView.PresentView(true);
	}
	
	public void CloseCurrentView(){
		currentActiveViewController.PresentView(false);
		currentActiveViewController = null;
	}
}
