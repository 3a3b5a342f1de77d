/*
 * When started, sets the coin count to 400000 and the cube count to 20000, then removes this
 * component.
 */
using UnityEngine;

public class TestModeAddCoins : MonoBehaviour {
	void Start () {
		DataBaseController.SetCoinCount(400000, false);
		DataBaseController.SetCubeCount(20000, false);
		Destroy(this);
	}
}
