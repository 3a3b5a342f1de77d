/*
 * After each frame's updates, also in edit mode, snaps this object onto target's position.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionConstrain : MonoBehaviour {

	public Transform target;

	void LateUpdate () {
		if (target != null) {
			transform.position = target.position;
		}
	}
}
