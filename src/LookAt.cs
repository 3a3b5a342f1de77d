/*
 * Each frame, after all updates and also in edit mode, turns this object to face target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAt : MonoBehaviour {
	public Transform target;

	void LateUpdate() {
		if (target == null) {
			return;
		}
		transform.LookAt(target.position);
	}

}
