/*
 * A continue button that opens the package view instead of its usual target when the server's
 * package 2 flag is on.
 */
using UnityEngine;

public class ResultViewContinueButton : GoToViewButton {
	public BaseViewController packageView;
	public override void ShowTargetView () {
		if (IfShowPackageController.Package2Show) {
			controlCenter.ShowTargetView (packageView);
		} else {
			controlCenter.ShowTargetView (targetView);
		}
	}
}
