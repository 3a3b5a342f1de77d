/*
 * Records in static activeButtonPos which screen the button sits on, then loads the show scene for
 * the current tank's index.
 */
using UnityEngine;

public class ShowTankButton : TankWorldBase
{
	public enum ButtonPos
	{
		switchTankView, stageView
	}
	public ButtonPos buttonPos;

	public static ButtonPos activeButtonPos = ButtonPos.switchTankView;

	void OnClick()
	{
		activeButtonPos = buttonPos;
		GoToTargetTankShowScene();
	}

    void GoToTargetTankShowScene()
    {
        int tankIndex = (int)CurrentTank;

		LoadSceneController.LoadScene( SceneName.ShowWithIndex(tankIndex));
    }
}
