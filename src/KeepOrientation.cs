/*
 * Captures the local rotation at Start and applies it as the world rotation after each frame's
 * motion, holding a fixed orientation while the parent turns.
 */
using UnityEngine;

public class KeepOrientation : TankWorldBase {

	Vector3 startEulerAngles;

	void Start() {
		startEulerAngles = transform.localRotation.eulerAngles;
	}

	void LateUpdate() {
		transform.rotation = Quaternion.Euler(startEulerAngles);
	}
}
