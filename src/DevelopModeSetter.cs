/*
 * Developer start-screen buttons. A Continue button switches DevelopMode on as it wakes. Clicking
 * it runs the start scene's Init, records the continue and removes this component. A Reset button
 * clears the database, but only until Continue has been clicked.
 */
using UnityEngine;

public class DevelopModeSetter : TankWorldBase {

	public enum ButtonType {
		ResetDataBase,
		Continue,
	}

	public ButtonType buttonType;
	public StartSceneController startSceneController;
	/// <summary>
	/// Static, so it lasts across scene loads for the rest of the run.
	/// </summary>
	static bool continued;
	
	void Awake() {
		if (buttonType == ButtonType.Continue) {
			DevelopMode = true;
		}
	}

	void OnClick() {
		if (buttonType == ButtonType.ResetDataBase) {
			if (!continued) {
				DataBaseController.ClearDataBase();
			}
		} else {
			if (startSceneController != null) {
				startSceneController.Init();
				continued = true;
				Destroy(this);
			}
		}
	}
}
