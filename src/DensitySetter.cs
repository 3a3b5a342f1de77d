/*
 * Sets the rigidbody's mass once, at Start, as volume times the density of the chosen material,
 * then removes this component. The volume comes from TankWorldObject when present.
 */
using UnityEngine;

public class DensitySetter : TankWorldBase
{
	public ObjectMaterialType objectMaterialType;
	void Start()
	{
		if(rigidBody != null)
		{
			var obstacle = GetComponent<TankWorldObject>();
			var density = GetDensityByObjectMaterialType(objectMaterialType);
			float volume;
			if(obstacle !=  null)
				volume = obstacle.Volume;
			else
				volume = GetObjectVolume(this);

			GetComponent<Rigidbody>().mass = volume * density;
		}

		Destroy(this);
	}
}
