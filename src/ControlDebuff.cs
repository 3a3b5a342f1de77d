/*
 * Debuff that takes over its target by disabling the target's tank controller on init. It enables
 * the controller again on removal, before the base cleanup destroys the effect and the component.
 */
using UnityEngine;

public abstract class ControlDebuff : BaseDebuff
{
	
	private BaseTankController tankController;

	public virtual void InitWithProperty (TankWorldLifeObject twlo)
	{
		tankController = twlo.GetComponent<BaseTankController> ();
		if (tankController != null) {
			tankController.enabled = false;
		}
		BaseInit ();
	}

	public override void RemoveDebuff ()
	{
		if (tankController != null) {
			tankController.enabled=true;
		}
		base.RemoveDebuff ();
	}

}
