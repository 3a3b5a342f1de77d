/*
 * Owns the in-game HUD sub-views and a static instance set in Awake. Hiding the whole view records
 * which of the joystick, shell, skill and message box views were presented, then hides them.
 * Presenting the view again restores exactly those views and always reactivates the help gesture
 * object. The Show methods pass straight through to each sub-view; among them, only
 * ShowSecondSkillUI also writes its remembered flag.
 */
using UnityEngine;

public class GameSceneViewController : BaseViewController {
	public static GameSceneViewController instance;
	public JoyStickViewController joystickVC;
	public BaseViewController tankShellUIVC;
	public BaseViewController firstSkillVC;
	public BaseViewController secondSkillVC;
	public MessageBoxController messageBoxController;
	public ShowHelpGestureController helpGestureController;

	/// <summary>
	/// Remembered visibility of each sub-view while the whole view is hidden. All flags start
	/// false, so presenting the view before any hide shows none of the sub-views.
	/// </summary>
	private bool joyStickShowed;
	private bool tankShellShowed;
	private bool firstSkillShowed;
	private bool secondSkillShowed;
	private bool messageBoxShowed;

	void Awake ()
	{
		instance = this;
	}
	
	public void ShowJoyStickUI(bool show)
	{
		joystickVC.PresentView (show);
	}

	public void ShowTankShellUI(bool show)
	{
		tankShellUIVC.PresentView (show);
	}

	public void ShowFirstSkillUI(bool show)
	{
		firstSkillVC.PresentView (show);
	}
	
	public void ShowSecondSkillUI(bool show)
	{
		secondSkillShowed = show;
		secondSkillVC.PresentView (show);
	}

	public void ShowMessageBoxController(bool show)
	{
		messageBoxController.PresentView (show);
	}

	public override void PresentView(bool present) {
		// The base presentation runs first, then each sub-view is set from its remembered flag.
		base.PresentView (present);
		if (present) {
			joystickVC.PresentView (joyStickShowed);
			tankShellUIVC.PresentView (tankShellShowed);
			firstSkillVC.PresentView (firstSkillShowed);
			secondSkillVC.PresentView (secondSkillShowed);
			helpGestureController.gameObject.SetActive (true);
			messageBoxController.PresentView (messageBoxShowed);
		} else {
			// Each Presented value must be read before that sub-view is hidden; otherwise the
			// saved state would always be false.
			joyStickShowed = joystickVC.Presented;
			joystickVC.PresentView (false);
			tankShellShowed = tankShellUIVC.Presented;
			tankShellUIVC.PresentView (false);
			firstSkillShowed = firstSkillVC.Presented;
			firstSkillVC.PresentView (false);
			secondSkillShowed = secondSkillVC.Presented;
			secondSkillVC.PresentView (false);
			helpGestureController.gameObject.SetActive (false);
			messageBoxShowed = messageBoxController.Presented;
			messageBoxController.PresentView (false);
		}
	}
}
