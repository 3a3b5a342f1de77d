/*
 * Points the player tank's cooldown timers at the HUD sprites so the HUD shows skill and shell
 * cooldowns. It wires the current player tank at start, and wires each new tank announced by
 * ReviveController, because a revived tank is a new object. A null tank or a tank with no
 * SkillTankBody is ignored. The shell icons are only set when the tank has a turret.
 */
using UnityEngine;

public class SkillUISetter : TankWorldBase {

	public UISprite tankShell;
	public UISprite tankShellAlert;
	public UISprite firstSkill;
	public UISprite firstSkillAlert;
	public UISprite secondSkill;
	public UISprite secondSkillAlert;


	void Start() {
		UpdateUI();
		// Subscribes after the first update, so every later revive rewires the HUD to the new
		// tank.
		ReviveController.onTankRevive += OnTankRevive;
	}

	/// <summary>
	/// The revive event is static, so this object must unsubscribe before it is destroyed.
	/// </summary>
	void OnDestroy() {
		ReviveController.onTankRevive -= OnTankRevive;
	}

	public void UpdateUI() {
		GameObject playerTank = GetPlayerTank();
		UpdateUIWithTank(playerTank);
	}

	public void UpdateUIWithTank(GameObject tank) {
		if (tank != null) {
			SkillTankBody tankBody = tank.GetComponent<SkillTankBody>();
			if (tankBody != null) {
				// set skill icon.
				tankBody.firstSkillTimeCD.sprite = firstSkill;
				tankBody.firstSkillTimeCD.alertSprite = firstSkillAlert;
				tankBody.secondSkillTimeCD.sprite = secondSkill;
				tankBody.secondSkillTimeCD.alertSprite = secondSkillAlert;
				if (tankBody.baseTurret != null) {
					// set tankshell icon.
					tankBody.baseTurret.tankShellTimeCD.sprite = tankShell;
					tankBody.baseTurret.tankShellTimeCD.alertSprite = tankShellAlert;
				}
			}
		}
	}

	void OnTankRevive(GameObject tank) {
		UpdateUIWithTank(tank);
	}
}
