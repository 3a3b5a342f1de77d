/*
 * Each time it is enabled, shows the stored cube count in brackets, such as "( 5 )".
 */
using UnityEngine;

public class ReviveCubeInfo : MonoBehaviour {
	public UILabel label;

	void OnEnable() {
		label.text = "( " + DataBaseController.GetCubeCount() + " )";
	}
}
