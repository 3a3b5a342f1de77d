/*
 * Going back re-presents the view behind the purchase window, flagging the stage view to locate
 * its random button, and then closes the window.
 */
using UnityEngine;

public class PurchaseViewBackButton : BaseBackViewButton 
{	
	public override void ShowTargetView()
	{
		if( controlCenter.currentActiveViewController == StageViewController.instance )
		{
			StageViewController.LocateAtRandomButton = true;
		}
		controlCenter.currentActiveViewController.PresentView( true );
		
		/* 由于结果界面无法在购买成功后自动关闭，所以回退到那里的话会死锁 */
		PurchaseController.instance.Close();
	}
}
