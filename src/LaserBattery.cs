/*
 * A turret that waits delay seconds while enabled and then fires each time its shell cooldown is
 * not running. Its shells deal 500 damage with 100 armour pierce.
 */
using UnityEngine;

public class LaserBattery : E4Turret {
	public float delay;
	bool started = false;

	protected override void Start() {
		base.Start();
		tankShellDamage.damage = 500;
		tankShellDamage.armorPierce = 100;
	}

	protected override void Update() {
		base.Update();
		if (started == false) {
			// The delay only counts down on frames when this component is enabled.
			delay -= Time.deltaTime;
			if (delay <= 0f) {
				started = true;
			}
		}
		if (started && tankShellTimeCD.isCDing == false) {
			Fire();
		}
	}
}
