/*
 * Describes one hit and applies it: amount, armor pierce, attacker camp, optional blast radius and
 * push force. Each MakeDamageTo overload records the hit point and clears the two working lists.
 * It then fills them with the life objects to damage and the rigidbodies to push, and calls
 * ApplyDamageAndForce. With a positive radius, the targets are the enemies of campType inside the
 * radius, every registered rigid object, and the damage source itself. With no radius, only the
 * struck object is considered.
 */
using UnityEngine;
using System.Collections.Generic;

//伤害计算
[System.Serializable]
public class Damage
{
		public delegate void OnImplementDamage (int damageValue);

		public event OnImplementDamage onImplementDamage;

		public enum DamageType
		{
				normalDamage,
				skillDamage,
		otherDamage}
		;

		public CampType campType;//造成伤害的对象
		public DamageType damageType;//伤害的类型
		public int damage = 100;//伤害数值
		public int armorPierce;//穿甲数据
		public float damageRadius = 0;//爆炸伤害半径
		public float force;
		public float upwardsModifier = 3;
		public ForceMode forceMode;
		public Vector3 damagePos;
		public Vector3 direction;
		public GameObject damageSource;

		/// <summary>
		/// Working lists are instance state, cleared at the start of each MakeDamageTo call and
		/// left filled afterwards.
		/// </summary>
		List<TankWorldLifeObject> enemyLOS = new List<TankWorldLifeObject> ();
		List<Rigidbody> rgds = new List<Rigidbody> ();

		/// <summary>
		/// Copies every public setting into a new instance. Event subscribers and the working lists
		/// are not carried over, so the copy starts with no listeners.
		/// </summary>
		public Damage Clone ()
		{
				var newDamage = new Damage () {
						campType = campType,
						damageType = damageType,
						damage = this.damage,
						armorPierce = this.armorPierce,
						damageRadius = this.damageRadius,
						force = this.force,
						upwardsModifier = this.upwardsModifier,
						forceMode = this.forceMode,
						damagePos = damagePos,
						direction = direction,
						damageSource = damageSource
				};
				return newDamage;
		}

		//对指定碰撞进行伤害计算		
		public void MakeDamageTo (Collider co, Vector3 damagePosition)
		{
				damagePos = damagePosition;

				ResetList ();

				if (damageRadius > 0) {
						var enemys = TankWorldLifeObject.GetEnemyListOf (campType);
						foreach (var enemy in enemys) {
								var rgd = enemy.GetComponent<Rigidbody> ();
								// An enemy counts if its rigidbody's centre of mass or its
								// transform position lies inside the radius.
								if (rgd != null && IsInDamageRange (rgd.worldCenterOfMass)
				            || IsInDamageRange (enemy.transform.position)) {
										enemyLOS.Add (enemy);
										if (rgd != null)
												rgds.Add (rgd);
								}
						}
				 
						// All registered rigid objects are added regardless of distance;
						// ApplyDamageAndForce filters them by radius.
						rgds.AddRange (TankWorldRigidObject.GetListOfRigidObjects ());

						// The source is added to the damaged list regardless of camp, if it is a
						// life object not already listed.
						if (damageSource != null) {
								var tlo = damageSource.GetComponent<TankWorldLifeObject> ();
								if (tlo != null && !enemyLOS.Contains (tlo)) {
										enemyLOS.Add (tlo);
										var rgd = tlo.GetComponent<Rigidbody> ();
										if (rgd != null) {
												rgds.Add (rgd);
										}

								}
						}
				} else {
						var lifeObject = co.GetComponentInParent<TankWorldLifeObject> ();
						// A direct hit damages the struck object if it is hostile to campType or
						// is the source itself. Otherwise only the collider's attached rigidbody
						// is pushed.
						if (lifeObject != null && (TankWorldObject.IsHostile (lifeObject.ObjectCampType, campType) || lifeObject.gameObject == damageSource)) {
								enemyLOS.Add (lifeObject);
								var rgd = lifeObject.GetComponent<Rigidbody> ();
								if (rgd != null) {
										rgds.Add (rgd);
								}
						} else {
								if (co.attachedRigidbody != null) {
										rgds.Add (co.attachedRigidbody);
								}
						}
				}

				ApplyDamageAndForce ();			
		}

		//对指定碰撞进行伤害计算
		public void MakeDamageTo (Collision col, Vector3 damagePosition)
		{
				damagePos = damagePosition;

				ResetList ();

				if (damageRadius > 0) {
						var enemys = TankWorldLifeObject.GetEnemyListOf (campType);
						foreach (var enemy in enemys) {
								var rgd = enemy.GetComponent<Rigidbody> ();
								if (rgd != null && IsInDamageRange (rgd.worldCenterOfMass)
				            || IsInDamageRange (enemy.transform.position)) {
										enemyLOS.Add (enemy);
										if (rgd != null)
												rgds.Add (rgd);
								}
						}

						rgds.AddRange (TankWorldRigidObject.GetListOfRigidObjects ());

						if (damageSource != null) {
								var tlo = damageSource.GetComponent<TankWorldLifeObject> ();
								if (tlo != null && !enemyLOS.Contains (tlo)) {
										enemyLOS.Add (tlo);
										var rgd = tlo.GetComponent<Rigidbody> ();
										if (rgd != null) {
												rgds.Add (rgd);
										}

								}
						}

				} else {

						var lifeObject = col.gameObject.GetComponentInParent<TankWorldLifeObject> ();

						if (lifeObject != null) {		
								if (TankWorldObject.IsHostile (lifeObject.ObjectCampType, campType) || lifeObject.gameObject == damageSource) {
										enemyLOS.Add (lifeObject);
										// Unlike the Collider overload, the body pushed here is
										// the collision's rigidbody rather than the life object's
										// own.
										if (col.rigidbody != null) {
												rgds.Add (col.rigidbody);
										}
								}
						} else {
								if (col.rigidbody != null) {
										rgds.Add (col.rigidbody);
								}
						}
				}

				ApplyDamageAndForce ();
		}

		//对指定位置，以指定半径进行伤害计算
		public void MakeDamageTo (Vector3 damagePosition)
		{
				// With no radius this overload collects no targets, so nothing is damaged or
				// pushed.
				damagePos = damagePosition;

				ResetList ();

				if (damageRadius > 0) {
						var enemys = TankWorldLifeObject.GetEnemyListOf (campType);
						foreach (var enemy in enemys) {
								var rgd = enemy.GetComponent<Rigidbody> ();
								if (rgd != null && IsInDamageRange (rgd.worldCenterOfMass)
				            || IsInDamageRange (enemy.transform.position)) {
										enemyLOS.Add (enemy);
										if (rgd != null)
												rgds.Add (rgd);
								}
						}

						rgds.AddRange (TankWorldRigidObject.GetListOfRigidObjects ());

						if (damageSource != null) {
								var tlo = damageSource.GetComponent<TankWorldLifeObject> ();
								if (tlo != null && !enemyLOS.Contains (tlo)) {
										enemyLOS.Add (tlo);
										var rgd = tlo.GetComponent<Rigidbody> ();
										if (rgd != null) {
												rgds.Add (rgd);
										}

								}
						}
				}

				ApplyDamageAndForce ();
		}

		private void ResetList ()
		{
				enemyLOS.Clear ();
				rgds.Clear ();
		}

		void ApplyDamageAndForce ()
		{
				foreach (var enemy in enemyLOS) {
						// Each target computes its own loss from this Damage, and the returned
						// amount is reported through onImplementDamage once per target.
						var dam = enemy.ImplementDamage (this);

						if (onImplementDamage != null) {
								onImplementDamage.Invoke (dam);
						}
				}
		
				foreach (var rgd in rgds) {
						// With no radius every collected body is pushed. With a radius, only
						// bodies whose centre of mass lies strictly inside it are pushed. Radius 4
						// pushes a body 3 away (9 < 16) but not one exactly 4 away.
						if (damageRadius <= 0 || (damagePos - rgd.worldCenterOfMass).sqrMagnitude < damageRadius * damageRadius)
								rgd.AddExplosionForce (force, damagePos, damageRadius, upwardsModifier, forceMode);
				}
		}

		bool IsInDamageRange (Vector3 p)
		{
				// Per-axis checks reject distant points before the squared-distance test. With
				// radius 5, offset (3,0,4) passes the axis checks but has squared distance 25, not
				// below 25, so it is out.
				var dx = Mathf.Abs (p.x - damagePos.x);
				var dy = Mathf.Abs (p.y - damagePos.y);
				var dz = Mathf.Abs (p.z - damagePos.z);

				if (dx < damageRadius && dz < damageRadius && dy < damageRadius &&
						Vector3.SqrMagnitude (p - damagePos) < damageRadius * damageRadius) {
						return true;
				}
		
				return false;
		}
}
