/*
 * A checkpoint trigger. When the player tank enters, it turns revive on, destroys the previous
 * region, and either stores its parent's position and rotation as the revive spot or tells
 * ReviveController to use the death position.
 */
using UnityEngine;

public class ReviveRegion : PlayerTankEnterDetector {
	public GameObject previousRegion;
	public bool usePosition;
	public static ReviveRegion currentRegion;

	void Start() {
		// A region with no previous region is the first one in the chain and becomes the current
		// region.
		if (previousRegion == null) {
			currentRegion = this;
		}
		transform.parent.GetComponent<MeshRenderer>().enabled = false;
	}

	protected override void OnPlayerTankEnter(SkillTankBody playerTankBody) {
		if (ReviveController.currentInstance.activeRevive == false) {
			ReviveController.currentInstance.activeRevive = true;
		}
		if (previousRegion != null) {
			// Destroying the earlier region keeps the player from entering it again and resetting
			// the revive spot backwards.
			Destroy(previousRegion);
		}
		if (usePosition) {
			ReviveController.usePosition = true;
			ReviveController.revivePosAndRot = new V3AndQuat(transform.parent);
		} else {
			ReviveController.usePosition = false;
		}
	}

}
