/*
 * Shows a model of the current tank under this transform. On enable, and whenever the current tank
 * changes, it replaces the child model and switches off its body script, physics, colliders and
 * sounds so the model is only displayed. It listens to the change event only while enabled.
 */
using UnityEngine;

public class ShowTankRoot : TankWorldBase {
	public TankType tankType;
	public SkillTankBody tankBody;

	void OnEnable () {
		// Silences a model kept from earlier, since Refresh returns early and keeps it when the
		// type is unchanged.
		CloseSounds ();
		Refresh ();
		DataBaseController.onCurrentTankChanged += OnCurrentTankChanged;
	}

	void OnDisable () {
		DataBaseController.onCurrentTankChanged -= OnCurrentTankChanged;
	}

	public void OnCurrentTankChanged() {
		Refresh ();
	}

	void Refresh ()
	{
		// When tankType already equals CurrentTank, nothing is rebuilt and any existing tankBody
		// stays.
		if (tankType == CurrentTank) {
			return;
		}
		tankType = CurrentTank;

		if (tankBody != null) {
			Destroy (tankBody.gameObject);
		}
		// The prefab path is the player tank root folder plus the enum name of the current tank.
		tankBody = InstantiateResourceAndSetRoot (ResourcePath.playerTankRoot + CurrentTank.ToString (), transform).GetComponent<SkillTankBody>();
		tankBody.transform.parent = transform;
		tankBody.transform.localPosition = Vector3.zero;
		tankBody.transform.localRotation = Quaternion.identity;
		tankBody.enabled = false;
		var rb = tankBody.GetComponent<Rigidbody> ();
		// With gravity off, the rigidbody asleep and collisions off, the model stays at the local
		// origin of this root.
		rb.useGravity = false;
		rb.Sleep ();
		rb.detectCollisions = false;
		var colls = tankBody.GetComponentsInChildren<Collider> ();
		foreach (var c in colls) {
			c.enabled = false;
		}
		CloseSounds ();
	}

	void CloseSounds ()
	{
		if (tankBody == null) {
			return;
		}
		var sources = tankBody.GetComponentsInChildren<AudioSource> ();
		foreach (var source in sources) {
			source.playOnAwake = false;
			source.Stop ();
		}
	}
}
