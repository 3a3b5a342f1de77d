/*
 * Hides its own mesh and leaves at most one child active, chosen at random.
 */
using UnityEngine;

public class RandomActivateObject : MonoBehaviour {
	public bool canActivateNothing;
	
	void Start() {
		var parentRender = GetComponent<MeshRenderer>();
		if (parentRender != null) {
			parentRender.enabled = false;
		}
		int childCount = transform.childCount;
		if (canActivateNothing) {
			// The extra slot lets the roll match no child. With 3 children the index is drawn from
			// 0 to 3, since the int maximum is exclusive, and a 3 switches every child off.
			++childCount;
		}

		int rIndex = Random.Range(0, childCount);
		for (int i = 0; i < transform.childCount; ++i) {
			transform.GetChild(i).gameObject.SetActive(i == rIndex);
		}
	}
}
