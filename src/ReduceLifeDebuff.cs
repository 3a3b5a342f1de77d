/*
 * Damage-over-time debuff: every half second of game time it applies the same Damage to its
 * target, and it removes itself once lastTime counts down below zero.
 */
using UnityEngine;

public abstract class ReduceLifeDebuff : BaseDebuff
{


	public Damage damage;
	public float lastTime = 4;
	private float lastDamageTime;
	public TankWorldLifeObject targetLO;

	private void Update ()
	{
		// lastDamageTime starts at 0, so the first hit lands once game time passes 0.5.
		if (Time.time - lastDamageTime > 0.5f) {
			lastDamageTime = Time.time;
			targetLO.ImplementDamage (damage);
		}
			
		lastTime -= Time.deltaTime;
		if (lastTime < 0) {
			RemoveDebuff ();
		}
	}

	public virtual void InitWithProperty (Damage damage, float lTime, TankWorldLifeObject target)
	{
		this.damage = damage;
		this.lastTime = lTime;
		this.targetLO = target;
		BaseInit ();
	}

	public virtual void ResetLastTime (float t)
	{
		// The duration is only ever extended: reapplying with 2 while 3 remain keeps 3.
		if (t > lastTime) {
			lastTime = t;
		}
	}
}
