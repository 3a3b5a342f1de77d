/*
 * Pickup for a level's cube. In normal play it removes itself at Start if the current stage and
 * level already recorded a cube. When the player tank enters, it sets the cube flag, hides itself,
 * plays its sound and destroys itself once the clip ends.
 */
using UnityEngine;

public class CubeBonus : PlayerTankEnterDetector
{
	void Start()
	{
		var stageNumber = GetCurrentLoadStage();
		var levelNumber = GetCurrentLoadLevel();

		if(DevelopMode || Application.isEditor)
			return;
		
		if(DataBaseController.IfStageLevelGotCube(stageNumber, levelNumber))
		{
			Destroy(gameObject);
		}
	}

	protected override void OnPlayerTankEnter(SkillTankBody playerTankBody)
	{
		GameSceneController.getCube = true;
		GetComponentInChildren<MeshRenderer>().enabled = false;
		GetComponent<Collider>().enabled = false;
		GetComponent<AudioSource>().Play();
		Destroy(gameObject, GetComponent<AudioSource>().clip.length);
	}
}
