/*
 * Starts the upgrade button flickering toward black at Start. The scene type is fixed to
 * MissionScene, and AtUpgradeLevel and BeforeUpgradeLevel both return true. As a result, the
 * button flickers in every case: the in-game button through AtUpgradeLevel and the end-view button
 * through BeforeUpgradeLevel.
 */
using UnityEngine;

public class UpgradeButton : TankWorldBase {
	public SpriteFlicker upgradeFlicker;
	public bool endViewUpgradeButton = true;
	void Start () {
		SceneType st = SceneType.MissionScene;
		switch (st) {
		case SceneType.MissionScene:
			if ((!endViewUpgradeButton && AtUpgradeLevel ()) || (endViewUpgradeButton && (BeforeUpgradeLevel () || Failed ()))) {
				FlickerTheSprite ();
			}
			break;
		case SceneType.RandomScene:
			FlickerTheSprite ();
			break;
		default:
			break;
		}
	}

	void FlickerTheSprite ()
	{
		upgradeFlicker.enabled = true;
		upgradeFlicker.TargetColor = Color.black;
		upgradeFlicker.StartFlicker ();
	}

	bool AtUpgradeLevel ()
	{
		return true;
	}

	bool BeforeUpgradeLevel ()
	{
		return true;
	}

	bool Failed ()
	{
		return !GameSceneController.victory;
	}
}
