/*
 * Simulates buoyancy for a rigidbody that water surfaces report entering and leaving. A surface
 * first calls InitWithWaterY, which caches the solid colliders, the volume and the original drag,
 * and adds a ConstantForce. SetInWater then counts overlapping surfaces and switches drag, force
 * and effects only on the first entry and the last exit. While in water, Update recomputes the
 * submerged fraction from collider bounds each frame and applies an upward force scaled by volume
 * and that fraction, plus an uprighting torque while only partly submerged.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class FloatObject : TankWorldBase
{
	[HideInInspector]
    public bool inWater{
		get{return inWaterCount > 0;}
	}

	[HideInInspector]
	public float waterY;

	/// <summary>
	/// Number of water triggers currently overlapping this object; inWater is true while it is
	/// above zero.
	/// </summary>
	private int inWaterCount;
	private float inWaterPercent;
	const float inWaterPercentMax = 1f;

	public float InWaterPercent{
		get{return inWaterPercent;}
		// The threshold is 1 - 0.01 = 0.99. Crossing it upward broadcasts OnTotallyInWater and
		// spawns foam, except on the first settle of an object already in water at level start.
		// Crossing it downward always spawns foam and broadcasts OnFloatOutWater.
		set{
			//从非完全进水到进完水的状态
			if(inWaterPercent < inWaterPercentMax - 0.01f
			   && value >= inWaterPercentMax - 0.01f)
			{
				inWaterPercent = value;

				if(!alreadyInWaterAtStart || !hasNotCallSetInWater)
				{
					CreatWaterFoam(true);
				}

				BroadcastMessage("OnTotallyInWater", SendMessageOptions.DontRequireReceiver);
			}
			//从进完水到非完全进水
			else if(inWaterPercent >= inWaterPercentMax - 0.01f
				&& value < inWaterPercentMax - 0.01f)
			{
				inWaterPercent = value;
				CreatWaterFoam(true);
				BroadcastMessage("OnFloatOutWater", SendMessageOptions.DontRequireReceiver);
			}

			else
			{
				inWaterPercent = value;
			}

		}
	}
	[HideInInspector]
	public BoxCollider box;

	[HideInInspector]
	public bool inited;

	private float inWaterDrag = 4f;
	private float inWaterAngularDrag = 2f;

	bool alreadyInWaterAtStart;

	float boxVolume;

	float originRigidBodyDrag;
	float originRigidBodyAngularDrag;

	bool hasNotCallSetInWater = true;
	
	
	const float timeOut = 0.05f;
	
	private ConstantForce waterConstantForce;

	#region 碰撞体

	private List<Collider> colliders = new List<Collider>();

	#endregion

	void Update()
	{
		if (inWater)
		{
			CalcauteBuoyancy();
		}
	}

	public void InitWithWaterY(float wy)
	{
		if(inited)
			return;
		inited = true;
		waterY = wy;
		
		ResetCollider();

		var obstacle = GetComponent<TankWorldObject>();
		if(obstacle != null)
			boxVolume = obstacle.Volume;
		else
			boxVolume = GetObjectVolume(this);
		originRigidBodyDrag = rigidBody.drag;
		originRigidBodyAngularDrag = rigidBody.angularDrag;
		
		// An init within the first 0.05 seconds of the level marks the object as placed in water,
		// so its first entry skips the splash.
		if(Time.timeSinceLevelLoad < timeOut) alreadyInWaterAtStart = true;

		if(waterConstantForce == null)
		{
			waterConstantForce = gameObject.AddComponent<ConstantForce>();
		}
	}


	public void ResetCollider()
	{
		var comsArr = GetComponentsInChildren<Collider>();
		colliders.Clear();
		foreach(var com in comsArr)
		{
			if(com.isTrigger)
				continue;
			colliders.Add(com);
		}
	}

	public bool IsMyCollider(Collider c)
	{
		return colliders.Contains(c);
	}

	
	public void SetInWater(bool inTheWater)
	{
        // With two overlapping surfaces, entering the second (count 2) or leaving one of them
        // (count 1) returns early, so only the 0 to 1 and 1 to 0 changes reach the switch below.
        if (inTheWater)
        {
            inWaterCount++;
            if (inWaterCount > 1)
            {
                return;
            }
        }
        else
        {
            inWaterCount--;
            if(inWaterCount > 0)
            {
                return;
            }
        }

		waterConstantForce.enabled = inWater;

		if(inWater)
		{
			BroadcastMessage("OnGetInWater", SendMessageOptions.DontRequireReceiver);

			rigidBody.drag = inWaterDrag;
			rigidBody.angularDrag = inWaterAngularDrag;
			// On the first entry of an object already in water at start, the percent is only
			// primed, and the return also skips CreatWaterFoam.
			if(alreadyInWaterAtStart && hasNotCallSetInWater)
			{
				UpdateInWaterPercent();
				hasNotCallSetInWater = false;
				return;
			}
			else
			{
				CreatWaterSplash();
			}
		}
		else
		{
			BroadcastMessage("OnGetOutWater", SendMessageOptions.DontRequireReceiver);
			rigidBody.drag = originRigidBodyDrag;
			rigidBody.angularDrag = originRigidBodyAngularDrag;
		}

		CreatWaterFoam(inWater);
	}

	void OnDestroy()
	{
		Destroy(waterConstantForce);
	}

	void CalcauteBuoyancy()
	{
		UpdateInWaterPercent();
		// The upward force is minus gravity times volume times the submerged fraction. For
		// example, gravity (0,-9.81,0), volume 2 and fraction 0.5 give (0,9.81,0).
		Vector3 waterForce = -Physics.gravity * boxVolume * InWaterPercent;
		waterConstantForce.force = waterForce;

		if(InWaterPercent < (inWaterPercentMax - 0.01f))
		{
			float k = 10f;
			// The cross of the object's up with world up gives the axis that turns up back toward
			// vertical. Its length grows with the tilt and is scaled by 10.
			Vector3 cross = Vector3.Cross(transform.up, Vector3.up);
			waterConstantForce.torque = cross * k;
		}
		else
		{
			waterConstantForce.torque = Vector3.zero;
		}
	}

	void CreatWaterSplash()
	{
		var ws = InstantiateAndSetRoot(PrefabStore.waterSplash, transform).GetComponent<WaterSplash>();
		ws.InitWithInWaterSpeed(rigidBody.velocity.magnitude);
	}
	

	void CreatWaterFoam(bool getIn)
	{
		var foam = InstantiateAndSetRoot(PrefabStore.waterFoam, transform).GetComponent<WaterFoam>();
		// Unparenting leaves the foam at the surface instead of letting it move with the object.
		foam.transform.parent = null;
		foam.InitWithWaterY(waterY, getIn);
	}

	void UpdateInWaterPercent()
	{
		var minY = GetMinY();
		
		var cp = waterY - minY;
		// This is the fraction of the colliders' combined height that lies below waterY. For
		// example, minY 1, maxY 3 and waterY 2.5 give 1.5 / 2 = 0.75. Clamping turns fully above
		// to 0 and fully below to 1.
		InWaterPercent = Mathf.Clamp01(cp / (GetMaxY() - minY));
	}

	/// <summary>
	/// Lowest bounds bottom over the cached colliders, skipping destroyed ones; it returns 0 when
	/// none remain, and GetMaxY mirrors it for the top.
	/// </summary>
	float GetMinY()
	{
		float minY = 0;
		bool setMinY = false;
		foreach(var col in colliders)
		{
			if(col == null)
				continue;
			float cubeMinY = col.bounds.min.y;
			if(!setMinY)
			{
				minY = cubeMinY;
				setMinY = true;
			}
			else if(cubeMinY < minY)
			{
				minY = cubeMinY;
			}
		}
		return minY;
	}

	float GetMaxY()
	{
		float maxY = 0;
		bool setMaxY = false;
		foreach(var col in colliders)
		{
			if(col == null)
				continue;
			float cubeMaxY = col.bounds.max.y;
			if(!setMaxY)
			{
				maxY = cubeMaxY;
				setMaxY = true;
			}
			else if(cubeMaxY > maxY)
			{
				maxY = cubeMaxY;
			}
		}
		return maxY;
	}
}
