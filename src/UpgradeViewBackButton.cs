using UnityEngine;

/// <summary>
/// Back button for the upgrade view. When the home scene entered that view to upgrade, it returns
/// to the stage and level recorded there and resets the state to Normal; otherwise it goes to its
/// target view.
/// </summary>
public class UpgradeViewBackButton : BaseBackViewButton
{
	public override void ShowTargetView()
	{
		if (controlCenter.currentActiveViewController is UpGradeViewController
        &&  HomeSceneController.state == HomeSceneController.State.GotoUpgradeView)
		{
			LevelViewController.stageIndex = HomeSceneController.stage;
			// Set before showing, because the level view consumes it once when presented.
			LevelViewController.LocateLevelIndex = HomeSceneController.level;

			controlCenter.ShowTargetView(LevelViewController.instance);

			HomeSceneController.state = HomeSceneController.State.Normal;
		}
		else
		{
			controlCenter.ShowTargetView(targetView);
		}
	}
}
