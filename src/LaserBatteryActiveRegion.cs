/*
 * A hidden trigger region that switches on laser batteries. At start it disables every
 * LaserBattery under laserBatteryRoot. On the player tank's first entry it enables them. One
 * second later it disables the batteries under disableLaserBatteryRoot, if that root is set.
 */
using UnityEngine;



public class LaserBatteryActiveRegion : PlayerTankEnterDetector {
	public Transform laserBatteryRoot;
	public Transform disableLaserBatteryRoot;
	bool entered = false;

	void Start() {
		GetComponent<Renderer>().enabled = false;
		ActiveLaserBattery(false);
	}

	protected override void OnPlayerTankEnter(SkillTankBody playerTankBody) {
		// Later entries do nothing, so the batteries are enabled and the delayed disable is
		// scheduled once only.
		if (entered == false) {
			entered = true;
		} else {
			return;
		}
		ActiveLaserBattery(true);
		// The method is named as a string, so renaming InvokeDisableLaserBatterys breaks this call
		// without a compile error.
		Invoke("InvokeDisableLaserBatterys", 1f);
	}
	void ActiveLaserBattery(bool active) {
		LaserBattery[] laserBatteries = laserBatteryRoot.GetComponentsInChildren<LaserBattery>();
		foreach (var laserBattery in laserBatteries) {
			laserBattery.enabled = active;
		}
	}

	void InvokeDisableLaserBatterys() {
		if (disableLaserBatteryRoot == null) {
			return;
		}
		LaserBattery[] laserBatteries = disableLaserBatteryRoot.GetComponentsInChildren<LaserBattery>();
		foreach (var laserBattery in laserBatteries) {
			laserBattery.enabled = false;
		}
	}
}
