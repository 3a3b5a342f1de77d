/*
 * Damageable world object with health, armor and drowning. It is registered in one of three static
 * camp lists at Start and removed on death, destruction or a camp change. The combined lists from
 * GetEnemyListOf are rebuilt on those events and at most once per frame on query. Damage goes
 * through ImplementDamage into the Health setter, which bounds the value, darkens the meshes and
 * triggers DamageDead at zero. Each death method broadcasts OnDead to this object and its
 * children. Water callbacks set flags, and objects that cannot live in water get a delayed
 * drowning that resurfacing cancels.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankWorldLifeObject : TankWorldObject
{
	public int maxHealth = 500;
	public int health = 500;

	public int armor;


	private MeshRenderer[] meshRenders;


	public bool invincible;

	public bool canAliveInWater;
	private FloatObject floatObject;
	[HideInInspector]
	public bool inWater;
	[HideInInspector]
	public bool totallyInWater;

	private WaterBubble waterBubble;

	public static List<TankWorldLifeObject> friendlyForcesList = new List<TankWorldLifeObject> ();

	public static List<TankWorldLifeObject> enemysList = new List<TankWorldLifeObject> ();

	public static List<TankWorldLifeObject> independentsList = new List<TankWorldLifeObject> ();


	/// <summary>
	/// Update3List fills these: feiList holds every camp, eiList holds enemies and independents,
	/// and fiList holds friendlies and independents.
	/// </summary>
	public static List<TankWorldLifeObject> feiList = new List<TankWorldLifeObject> ();
	public static List<TankWorldLifeObject> eiList = new List<TankWorldLifeObject> ();
	public static List<TankWorldLifeObject> fiList = new List<TankWorldLifeObject> ();


	public override CampType ObjectCampType {
		set {
			// The object must be removed under its old camp before the change, or it would stay in
			// the old list.
			RemoveFromList (this);
			base.ObjectCampType = value;
			AddToList (this);
			Update3List ();
		}
	}

	public int Health {
		get {
			return health;
		}
		set {
			// The value is bounded by maxHealth and 0 through IntClamp, and every set that leaves
			// health at 0 or below calls DamageDead.
			health = TankWorldBase.IntClamp (value, maxHealth, 0);

			UpdateDamageColor ();

			if (health <= 0) {
				DamageDead ();
			}
		}
	}

	public MeshRenderer[] MeshRenders {
		get {
			if (meshRenders == null) {
				meshRenders = GetComponentsInChildren<MeshRenderer> ();
			}
			return meshRenders;
		}
	}



	public FloatObject FloatObj {
		get {
			if (floatObject == null) {
				floatObject = GetComponent<FloatObject> ();
			}
			return floatObject;
		}
	}


	protected virtual void Start ()
	{
		AddToList (this);
		// Renderers are read again here, replacing any array MeshRenders cached earlier.
		meshRenders = GetComponentsInChildren<MeshRenderer> ();
	}
		
	protected virtual void OnDead ()
	{
		RemoveFromList (this);
		Update3List ();
	}

	protected virtual void OnDestroy ()
	{
		RemoveFromList (this);
		Update3List ();
	}

	public virtual int ImplementDamage (Damage damage)
	{

		// Invincible or already dead objects take nothing and return 0.
		if (invincible || Health <= 0) {
			return 0;
		}

		int damageNumber;
		if (damage.damageRadius <= 0f) {
			//单点
			damageNumber = damage.damage;

		} else {

			Vector3 direction = damage.damagePos - transform.position;
			// Area damage falls off by the cube of one minus the squared distance ratio, measured
			// to the transform. With radius 10 and distance 5: mod 0.25, percent 0.75, so 100
			// damage becomes (int)(100 * 0.421875) = 42; at the radius or beyond it deals 0.
			float mod = direction.sqrMagnitude / (damage.damageRadius * damage.damageRadius);
			if (mod >= 1) {
				return 0;
			}
			float percent = 1 - mod;
			damageNumber = (int)(damage.damage * percent * percent * percent);
		}


		int armorPierce = damage.armorPierce;

		int de = armor - armorPierce;
		if (de < 0) {
			de = 0;
		}
		// Armor minus pierce, floored at 0, scales damage by 1 - de / (ARMOR_BASE_VALUE + de), so
		// de equal to ARMOR_BASE_VALUE halves it; the int cast truncates.
		int damageNumberFinal = (int)(damageNumber * (1 - de / (float)(ARMOR_BASE_VALUE + de)));

		Health -= damageNumberFinal;

		Damage lastOne = damage.Clone ();
		lastOne.damage = damageNumberFinal;

		return damageNumberFinal;


	}

	public virtual void ImplementDamageIfHostile (Damage damage, TankWorldObject two)
	{

		// Damage also lands when this object is the damage's own source.
		if (IsHostile (two) || damage.damageSource == this.gameObject) {
			ImplementDamage (damage);
		} 
	}

	public virtual float GetHealthPercent ()
	{
		return this.health / (float)this.maxHealth;
	}


	public void UpdateDamageColor ()
	{
		foreach (MeshRenderer child in MeshRenders) {
			// The grey level runs from 0.1 at zero health to 1 at full health; half health gives
			// 0.55.
			float c = Mathf.Lerp (0.1f, 1f, GetHealthPercent ());
			child.material.color = new Color (c, c, c);
		}

	}

	public virtual void DamageDead ()
	{
		DeadStatistic ();
		// OnDead reaches every component on this object and its children before the DeadController
		// is added.
		BroadcastMessage ("OnDead", DeadType.DamageDead, SendMessageOptions.DontRequireReceiver);
		DeadController dc = gameObject.AddComponent<DeadController> ();
		dc.InitWithDeadType (DeadType.DamageDead);
	}

	public virtual void DrownDead ()
	{
		DeadStatistic ();
		BroadcastMessage ("OnDead", DeadType.DrownDead, SendMessageOptions.DontRequireReceiver);
		DeadController dc = gameObject.AddComponent<DeadController> ();
		dc.InitWithDeadType (DeadType.DrownDead);
	}

	public virtual void FallDead ()
	{
		DeadStatistic ();
		// Unlike the other two death methods, this one adds no DeadController.
		BroadcastMessage ("OnDead", DeadType.FallDead, SendMessageOptions.DontRequireReceiver);
	}

	public void DeadStatistic ()
	{
		// Any death outside the friendly camp counts as a kill.
		if (ObjectCampType != CampType.friendlyForce) {
			GameSceneController.killCount++;
		}
	}

	private bool centerInited;
	private Vector3 localCenter;


	public Vector3 Center {
		get {
			// With a rigidbody, centerInited stays false and each call returns the rigidbody's
			// world center of mass; without one, the center is the transform's origin.
			if (!centerInited) {
				if (rigidBody != null) {
					localCenter = rigidBody.centerOfMass;
					return rigidBody.worldCenterOfMass;
				} else {
					localCenter = Vector3.zero;
					centerInited = true;
				}
			}
			return transform.TransformPoint (localCenter);
		}
	}

	public virtual void OnGetInWater ()
	{
		inWater = true;
	}

	public virtual void OnGetOutWater ()
	{

		inWater = false;
		totallyInWater = false;
	}



	public virtual void OnTotallyInWater ()
	{

		// Objects that cannot survive in water start bubbles and schedule DrownDead 1.5 seconds
		// later; OnFloatOutWater cancels it if they surface first.
		if (!canAliveInWater) {
			if (waterBubble == null) {
				waterBubble = InstantiateAndSetRoot (PrefabStore.waterBubble, transform).GetComponent<WaterBubble> ();
				waterBubble.InitWithWaterY (FloatObj.waterY);
			}	
			waterBubble.StartEmitBubble ();
			Invoke ("DrownDead", 1.5f);
		}
		totallyInWater = true;
	}

	public virtual void OnFloatOutWater ()
	{
		if (!canAliveInWater) {
			if (waterBubble != null) {
				waterBubble.StopEmitBubble ();
			}
		}
		if (!canAliveInWater)
			if (IsInvoking ("DrownDead")) {
				CancelInvoke ("DrownDead");
			}
		
		totallyInWater = false;
	}


	public static void AddToList (TankWorldLifeObject o)
	{
		// Every camp other than friendlyForce and enermy is stored as independent.
		if (o.ObjectCampType == CampType.friendlyForce) {
			friendlyForcesList.Add (o);
		} else if (o.ObjectCampType == CampType.enermy) {
			enemysList.Add (o);
		} else {
			independentsList.Add (o);
		}
	}

	public static void RemoveFromList (TankWorldLifeObject o)
	{
		if (o.ObjectCampType == CampType.friendlyForce) {
			friendlyForcesList.Remove (o);
		} else if (o.ObjectCampType == CampType.enermy) {
			enemysList.Remove (o);
		} else {
			independentsList.Remove (o);
		}
	}

	public static int updateFrameCount;

	public static List<TankWorldLifeObject> GetEnemyListOf (CampType ot)
	{
		// The shared list itself is returned. enermy gets friendlies plus independents,
		// independent gets every camp including its own, and any other camp gets enemies plus
		// independents.
		Update3ListIfFrameChanged ();
		switch (ot) {
		case CampType.enermy:
			return fiList;
		case CampType.independent:
			return feiList;
		default:
			{
				return eiList;
			}
		}
	}

	static void Update3ListIfFrameChanged ()
	{
		if (updateFrameCount == Time.frameCount) {
			return;
		}
		Update3List ();
		updateFrameCount = Time.frameCount;
	}

	static void Update3List ()
	{
		feiList.Clear ();
		feiList.AddRange (friendlyForcesList);
		feiList.AddRange (enemysList);
		feiList.AddRange (independentsList);

		eiList.Clear ();
		eiList.AddRange (enemysList);
		eiList.AddRange (independentsList);

		fiList.Clear ();
		fiList.AddRange (friendlyForcesList);
		fiList.AddRange (independentsList);
	}

}
