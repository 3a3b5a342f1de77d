/*
 * When a body enters this trigger, sends it FallDead, which needs no receiver, and destroys its
 * rigidbody's GameObject after 3 seconds.
 */
using UnityEngine;

public class SpaceSceneBound : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		other.attachedRigidbody.SendMessage("FallDead", SendMessageOptions.DontRequireReceiver);
		Destroy(other.attachedRigidbody.gameObject, 3f);
	}
}
