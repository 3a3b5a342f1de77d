/*
 * Before the pause view is presented or hidden, shows the restart button except in random and
 * infinity scenes, then lays out the button grid again.
 */
using UnityEngine;

public class PauseViewController : BaseViewController {
	public GameObject restartButton;
	public UIGrid grid;
	public override void PresentView (bool present)
	{
		SceneType st = BaseSceneController.GetSceneType ();
		if ( st == SceneType.RandomScene || st == SceneType.InfinityScene) {
			restartButton.SetActive (false);
		} else {
			restartButton.SetActive (true);
		}
		base.PresentView (present);
		grid.Reposition ();
	}
}
