/*
 * Runs after all updates and also in the editor. It copies the target's rotation and sits 0.4
 * units ahead of the target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraFollower : MonoBehaviour {

	public Transform target;

	void LateUpdate () 
	{
		transform.rotation = target.rotation;
		transform.position = target.position + target.forward * 0.4f;
	}
}
