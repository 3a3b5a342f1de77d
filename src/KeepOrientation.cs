using UnityEngine;

public class KeepOrientation : TankWorldBase {

	Vector3 r;

	void Start() {
		r = transform.localRotation.eulerAngles;
	}

	void LateUpdate() {
		transform.rotation = Quaternion.Euler(r);
	}
}
