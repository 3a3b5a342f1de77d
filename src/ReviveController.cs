/*
 * Runs player revival. The controller in the current scene registers itself as currentInstance.
 * PlayerTankDead sends a death either to the revive view, when revive is active, or straight to
 * game over. CreateANewTank builds a new player tank at either a revive spot set by a region or
 * the last death spot. It lifts the tank 3 units, makes it invincible for 3 seconds, clears the
 * game-over flag and raises onTankRevive. In edit mode, ticking initRegins renames the children
 * "1Region", "2Region" and so on, and links each child's ReviveRegion to the child before it.
 */
using UnityEngine;
using DateTime = System.DateTime;
using System;

[ExecuteInEditMode]
public class ReviveController : TankWorldBase {

	public delegate void OnTankRevive(GameObject tank);
	public static event OnTankRevive onTankRevive;
	public static bool usePosition = false;
	public static Transform playerTankRoot;
	public static V3AndQuat revivePosAndRot;
	public static ReviveController currentInstance;

	public bool initRegins; // for test scene.
	public bool activeRevive = true;

	void Awake() {
		currentInstance = this;
		// Reset each time a controller wakes, so a revive spot stored in an earlier scene is not
		// reused.
		usePosition = false;
	}

	void Update() {
		if (initRegins) {
			for (int i = 0, count = transform.childCount; i < count; ++i) {
				Transform child = transform.GetChild(i);
				child.name = (i + 1).ToString() + "Region";
				// The first child gets no previousRegion, and ReviveRegion.Start treats such a
				// region as the starting one.
				if (i > 0) {
					ReviveRegion r = child.GetComponentInChildren<ReviveRegion>();
					r.previousRegion = transform.GetChild(i - 1).gameObject;
				}
			}
			initRegins = false;
		}
	}

	public static void PlayerTankDead() {
		if (currentInstance != null && currentInstance.activeRevive) {
			ReviveViewController.instance.PlayerTankDead();
		} else {
			GameSceneController.GameOver(false);
		}
	}

	public static void CreateANewTank() {
		// The tank prefab is loaded by appending CurrentTank to the player tank resource path, and
		// it is parented under playerTankRoot.
		GameObject tank = InstantiateResourceAndSetRoot(ResourcePath.playerTankRoot + CurrentTank, playerTankRoot);
		V3AndQuat revivePos;
		if (usePosition) {
			revivePos = revivePosAndRot;
		} else {
			revivePos = SkillTankBody.currentTankDeadPosAndRot;
		}
		// Lifted 3 units so the new tank drops onto the ground instead of appearing inside it.
		tank.transform.position = revivePos.position + Vector3.up * 3f;
		tank.transform.rotation = revivePos.rotation;
		InvincibleDebuff.AddDebuffTo(tank.GetComponent<BaseTankBody>(), 3f);
		playerTankRoot.GetComponent<GameOverDetector>().gameOvered = false;
		if (onTankRevive != null) {
			onTankRevive(tank);
		}
	}

}
