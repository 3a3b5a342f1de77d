/*
 * Gasoline as an energy-like resource. It gives the base class a capacity of 6 and a per-unit time
 * of 240 seconds under the name "TankGasoline". Instance creates the controller from a resource
 * prefab the first time it is needed. ConsumeOnce raises onConsumeOnceFailed whenever the base
 * class refuses a use.
 */
using UnityEngine;

public class TankGasolineController : BaseEnergyLikeSystemController {
	public delegate void OnConsumeOnceFailed();

	static TankGasolineController instance;
	public static OnConsumeOnceFailed onConsumeOnceFailed;

	public static TankGasolineController Instance {
		get {
			if (instance == null) {
				// The created object gets no parent root, and its Awake stores it in instance.
				GameObject controllerObj = InstantiateResourceAndSetRoot(ResourcePath.gasolineController, null);
				instance = controllerObj.GetComponent<TankGasolineController>();
			}
			return instance;
		}
	}

	public override float OneEnergyCDTime {
		get {
			return 240f;
		}
	}

	public override int TotalEnergyCount {
		get {
			return 6;
		}
	}

	protected override void Awake() {
		// The instance is stored before base.Awake runs, so any use of Instance during base setup
		// finds this object and does not create a second one.
		instance = this;
		base.Awake();
	}

	protected override string Name() {
		return "TankGasoline";
	}

	public override bool ConsumeOnce() {
		bool consumed = base.ConsumeOnce();
		if (!consumed && onConsumeOnceFailed != null) {
			onConsumeOnceFailed();
		}
		return consumed;
	}
}
