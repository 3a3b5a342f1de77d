/*
 * Turns its own GameObject off as soon as it wakes, hiding it and its children.
 */
using UnityEngine;

public class DianXinDisable : MonoBehaviour {
	void Awake () {
		gameObject.SetActive(false);
	}
}
