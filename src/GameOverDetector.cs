/*
 * Ends a round in one of two ways. In AllTanksDestroyed mode, it checks every frame until this
 * object has no child tanks left. In PlayerTankEnter mode, a trigger drowns the player tank when
 * it enters. When the game ends as a loss in an infinity, mission or random scene, control goes to
 * the revive flow instead of ending the game.
 */
using UnityEngine;

public class GameOverDetector : TankWorldBase {
	public GameOverType gameOverType = GameOverType.AllTanksDestroyed;
	public bool victory = false;

	/// <summary>
	/// Set once the end is detected, so Update stops checking and GameOver runs only once.
	/// </summary>
	[HideInInspector]
	public bool gameOvered;

	public enum GameOverType{
		AllTanksDestroyed,
		PlayerTankEnter
	} 

	void Update () {
		if (gameOvered || gameOverType != GameOverType.AllTanksDestroyed) {
			return;
		}
		GameOverDetect ();
	}

	protected virtual void GameOverDetect() {
		// Relies on each remaining tank being a child of this transform; when the last child is
		// removed, the end is triggered.
		if (transform.childCount == 0) {
			gameOvered = true;
			GameOver();
		}
	}

	protected virtual void OnTriggerEnter(Collider c)
	{
		if (gameOverType != GameOverType.PlayerTankEnter) {
			return;
		}
		// Using the attached rigidbody means a hit on any child collider of the player tank
		// counts; colliders without a rigidbody are ignored.
		var rb = c.attachedRigidbody;
		if (rb != null) {
			if(rb.gameObject == GetPlayerTank()) {
				SkillTankBody stb = GetPlayerTank ().GetComponent<SkillTankBody> ();
				if (stb != null) {
					// Movement and both skills are switched off before the drown death starts.
					stb.canMove = stb.canUseFirstSkill = stb.canUseSecondSkill = false;
					stb.DrownDead ();
				}
			}
		}
	}

	void GameOver()
	{
		SceneType st = BaseSceneController.GetSceneType ();
		if (st == SceneType.InfinityScene || st == SceneType.MissionScene || st == SceneType.RandomScene) {
			if (!victory) {
				// Hands this root to the revive controller and returns, so
				// GameSceneController.GameOver is skipped here.
				ReviveController.playerTankRoot = transform;
				ReviveController.PlayerTankDead ();
				return;
			}
		}

		GameSceneController.GameOver (victory);
	}
}
