/*
 * Each physics step adds a vertical acceleration of gravity (default -40) to the rigidbody;
 * ForceMode.Acceleration makes it independent of mass.
 */
using UnityEngine;

public class SimulationGravity : TankWorldBase
{
	public float gravity = -40f;

	void FixedUpdate(){
		if(rigidBody != null)
		{
			rigidBody.AddForce(new Vector3(0f, gravity, 0f), ForceMode.Acceleration);
		}
	}
}
