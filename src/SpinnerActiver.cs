/*
 * Enables its spinner when the player tank enters the region, or right at start when activeOnStart
 * is set.
 */
using UnityEngine;

public class SpinnerActiver : PlayerTankEnterDetector {
	public Spinner spinner;
	public bool activeOnStart;

	void Start() {
		if (activeOnStart) {
			spinner.enabled = true;
		}
	}

	protected override void OnPlayerTankEnter(SkillTankBody playerTankBody) {
		spinner.enabled = true;
	}
}
