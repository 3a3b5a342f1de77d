/*
 * Explodes an object on a collision, a trigger entry or a manual call, depending on its condition.
 * It applies its damage and effects, then hides and freezes the object and destroys it after the
 * effect's length. The collision and trigger handlers record what was hit, and TriggerExplosion
 * uses that record to choose how damage is applied. Setting the camp writes into damage, so damage
 * must be assigned first.
 */
using UnityEngine;

public class ExplosionObject : TankWorldObject
{
	#region variables
	public enum ExplosionCondition{
		AnyCollisionEnter,
		HostileCollisionEnter,
		HostileEnterOrNormalObject,
		Manual
	}
	
	public ExplosionCondition explosionCondition;
	public Damage damage;
	protected bool exploded;
	public BaseFX explosionFX;
    public bool shakeCameraOnExplosion;
	#endregion
	
	#region damage
	public override CampType ObjectCampType{
		get{
			return base.ObjectCampType;
		}
		set{
			base.ObjectCampType = value;
			damage.campType = value;
		}
	}
	#endregion
	
	#region triggers
	protected Collider triggerCollider;
	protected Collision triggerCollistion;
	protected Vector3 collisionPos;
	
	protected virtual void OnCollisionEnter(Collision collision){
		if(explosionCondition == ExplosionCondition.AnyCollisionEnter){
			triggerCollistion = collision;
			// Only the first contact point is used as the damage position.
			collisionPos = collision.contacts[0].point;
			TriggerExplosion();
		}else if(explosionCondition == ExplosionCondition.HostileCollisionEnter){
			TankWorldObject obj = collision.gameObject.GetComponent<TankWorldObject>();
			if(obj != null && IsHostile(obj)){
				triggerCollistion = collision;
				collisionPos = collision.contacts[0].point;
				TriggerExplosion();
			}
		}
	}
	private bool triggered = false;
	protected bool triggerMultiTimes = false;
	protected virtual void OnTriggerEnter(Collider other){
		// Trigger colliders are ignored, so only solid colliders set off the explosion.
		if(other.isTrigger){
			return;
		}
		if(explosionCondition == ExplosionCondition.HostileEnterOrNormalObject){
			// Looks through the rigidbody when there is one, otherwise up the collider's parents.
			// A hit with no such object also explodes, as a normal object.
			TankWorldObject obj = other.attachedRigidbody != null ? other.attachedRigidbody.GetComponentInChildren<TankWorldObject>() : other.GetComponentInParent<TankWorldObject>();
            triggerCollider = other;
            if((obj != null && IsHostile(obj))
                || (obj == null)){
                TriggerExplosion();
            }
		}
	}
	#endregion
	
	#region init
	public virtual void InitProperty(Damage d, CampType oType){
		ObjectCampType = oType;
		// Works on a clone, so later position and direction updates leave the caller's damage
		// untouched.
		damage = d.Clone();
		AudioSource auS = GetComponent<AudioSource>();
		if(auS != null) auS.Play();
	}
	#endregion
	
	#region explosion
	public virtual void TriggerExplosion(){
		
		// Unless triggerMultiTimes is set, only the first call has effect.
		if(!triggerMultiTimes){
			if(triggered){
				return;
			}
			triggered = true;
		}

		exploded = true;
		UpdateDamagePos();
		// Damage goes, in order of preference, to the recorded collision at its contact point, the
		// trigger collider at this object's position, or just this position.
		if(triggerCollistion != null){
			damage.MakeDamageTo(triggerCollistion, collisionPos);
		}else if(triggerCollider != null){
			damage.MakeDamageTo(triggerCollider, transform.position);
		}else if(triggerCollider == null && triggerCollistion == null){
            damage.MakeDamageTo(transform.position);
        }

        if (explosionFX != null) {
            // An unparented effect is instantiated under this object; a parented one is started in
            // place.
            if(explosionFX.transform.parent == null){
                TankWorldBase.InstantiateAndSetRoot<BaseFX>(explosionFX, transform).StartFX();
            }else{
                explosionFX.StartFX();
            }
		}
        if (shakeCameraOnExplosion) {
            CameraController.instance.ShakeCamera();
        }

		DestroyAfterExplosion();
	}
	
	protected virtual void UpdateDamagePos(){
		damage.damagePos = transform.position;
		damage.direction = transform.forward;
	}
	
	protected virtual void DestroyAfterExplosion(){
        // The object is hidden and frozen at once but kept alive for the effect's length.
        if (rendererCpnt != null) {
            rendererCpnt.enabled = false;
        }
        if (colliderCpnt != null) {
            colliderCpnt.enabled = false;
        }

        if (rigidBody != null) {
            rigidBody.Sleep();
            rigidBody.detectCollisions = false;
            rigidBody.constraints = RigidbodyConstraints.FreezeAll;
        }

        if (explosionFX != null) {
            Destroy(gameObject, explosionFX.FXLength);
        }else {
            Destroy(gameObject);
        }
	}
	#endregion
}
