/*
 * Before the end-of-game view is shown, hides the restart button in random and infinity scenes and
 * shows the next button only after a victory.
 */
using UnityEngine;

public class EndViewController : BaseViewController {
	public GameObject restartButton;
	public GameObject nextButton;
	public UIGrid grid;
	public override void PresentView (bool present)
	{
		SceneType st = BaseSceneController.GetSceneType ();
		if (st == SceneType.RandomScene || st == SceneType.InfinityScene) {
			restartButton.SetActive (false);
		}
		nextButton.SetActive (GameSceneController.victory);
		base.PresentView (present);
		// The grid is laid out again after the buttons change their active state.
		grid.Reposition ();
	}
}
