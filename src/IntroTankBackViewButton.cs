/*
 * Back button that returns to the stage view when that was the last view shown, and otherwise goes
 * to its configured target view.
 */
using UnityEngine;

public class IntroTankBackViewButton : BaseBackViewButton
{
	public override void ShowTargetView()
	{
        if(controlCenter.lastViewController == StageViewController.instance)
        {
            controlCenter.ShowTargetView(controlCenter.lastViewController);
        }
        else
        {
            controlCenter.ShowTargetView(targetView);
        }
	}
}
