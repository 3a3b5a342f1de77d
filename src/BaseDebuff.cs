/*
 * Base for debuff components that, on init, spawn an optional effect object under their own
 * transform, and that destroy that effect and themselves when removed or when the host dies. A
 * static helper maps a collider to a life object in a hostile camp.
 */
using UnityEngine;

public abstract class BaseDebuff : TankWorldBase
{

	private BaseFX fx;

	public abstract string FXPath { get; }

	public virtual void BaseInit ()
	{
		CreateFX ();
	}

	public virtual void RemoveDebuff ()
	{
		// Destroy on a component is deferred to the end of the frame, so CloseFX below still runs.
		GameObject.Destroy (this);
		CloseFX ();
	}

	protected virtual void OnDead ()
	{
		RemoveDebuff ();
	}

	protected virtual void CreateFX ()
	{
		if (FXPath == null) {
			return;
		}
		// A null FXPath skips the effect entirely; the loaded resource must carry a BaseFX
		// component.
		fx = InstantiateResourceAndSetRoot (FXPath, transform).GetComponent<BaseFX> ();
		fx.StartFX ();
	}

	protected virtual void CloseFX ()
	{
		if (fx != null) {
			GameObject.Destroy (fx.gameObject);
		}
	}

	public static TankWorldLifeObject TryToGetHostileLifeObject (Collider co, CampType ct)
	{
		TankWorldLifeObject lifeObject = null;
		// The rigidbody's object is preferred, so colliders on child parts resolve to the body
		// that owns them; without a rigidbody the parents are searched.
		if (co.attachedRigidbody != null) {
			lifeObject = co.attachedRigidbody.GetComponent<TankWorldLifeObject> ();
		} else {
			lifeObject = co.GetComponentInParent<TankWorldLifeObject> ();
		}

		if (lifeObject != null && TankWorldObject.IsHostile (lifeObject.ObjectCampType, ct)) {
			return lifeObject;

		}
		return null;
	}

}
