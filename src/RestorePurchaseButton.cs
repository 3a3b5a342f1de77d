/*
 * Button that asks IAPController to restore earlier purchases when clicked.
 */
using UnityEngine;

public class RestorePurchaseButton : MonoBehaviour {

	void OnClick () {
	IAPController.Instance.RestorePurchase();
	}
}
