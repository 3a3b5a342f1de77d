/*
 * Routes a click to the static GameSceneController action chosen by the button type set in the
 * inspector.
 */
using UnityEngine;

public class GameSceneButton : TankWorldBase
{
	public ButtonType buttonType;
	void OnClick()
	{
		// Each enum value maps to exactly one GameSceneController call; any other value does
		// nothing.
		switch (buttonType) {
		case ButtonType.PauseButton:
			GameSceneController.Pause ();
			break;
		case ButtonType.ResumeButton:
			GameSceneController.Resume ();
			break;
		case ButtonType.Restart:
			GameSceneController.Restart ();
			break;
		case ButtonType.Quit:
			GameSceneController.Quit ();
			break;
		case ButtonType.Upgrade:
			GameSceneController.Upgrade ();
			break;
		case ButtonType.Next:
			GameSceneController.Next ();
			break;
		default:
			break;
		}
	}



	public enum ButtonType{
		PauseButton,
		ResumeButton,
		Restart,
		Quit,
		Upgrade,
		Next
	}
}
