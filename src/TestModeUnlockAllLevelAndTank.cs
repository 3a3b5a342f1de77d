/*
 * Sets TankWorldBase.testModeUnlock as soon as it wakes, so the global test-unlock flag is on for
 * the run.
 */
using UnityEngine;

public class TestModeUnlockAllLevelAndTank : MonoBehaviour {
	void Awake () {
		TankWorldBase.testModeUnlock = true;
	}
}
