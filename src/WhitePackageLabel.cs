/*
 * Holds a reference to a UI label set in the scene; its Start does nothing.
 */
using UnityEngine;

public class WhitePackageLabel : MonoBehaviour {
	public UILabel label;

	void Start () {
	}
}
