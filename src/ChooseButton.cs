/*
 * On click, sends this button's index to the ISelectButtonReceiver handlers on the target object
 * through the event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChooseButton : MonoBehaviour{
	public GameObject target;
	public int index;

	void OnClick() {
		ExecuteEvents.Execute<ISelectButtonReceiver> (target, null, (x, y) =>
			{
				x.OnButtonChoose(index);
			});
	}
}
