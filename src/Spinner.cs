/*
 * Spins the object at rotateSpeed degrees per second about the axis chosen in the inspector.
 * Objects with a rigidbody rotate through MoveRotation in FixedUpdate so physics sees the motion.
 * Others rotate their transform in Update.
 */
using UnityEngine;

public class Spinner : TankWorldBase
{
	public enum Axis{
		up,
		forward,
		right
	}

	bool hasRigidBody;

	Vector3 axisDirection = Vector3.up;
	public Axis axis;
	public float rotateSpeed = 30f;

	void Start()
	{
		if(rigidBody != null)
		{
			hasRigidBody = true;
		}

		switch(axis){
		case Axis.up:
			axisDirection = Vector3.up;
			break;
		
		case Axis.right:
			axisDirection = Vector3.right;
			break;
		
		case Axis.forward:
			axisDirection = Vector3.forward;
			break;
		
		default:
			break;
		}
	}

	void Update()
	{
		if(hasRigidBody)
			return;

		// At 30 degrees per second and 0.02 seconds per frame, this turns 0.6 degrees about the
		// local axis.
		Vector3 eulerStep = rotateSpeed * Time.deltaTime * axisDirection;
		transform.Rotate(eulerStep);
	}

	void FixedUpdate(){
		if(!hasRigidBody)
			return;
		
		// The step is added to the current Euler angles rather than composed as a rotation.
		Vector3 previousRotationAngleEuler = transform.rotation.eulerAngles;
		Vector3 newEuler = previousRotationAngleEuler
			+ rotateSpeed * Time.fixedDeltaTime * axisDirection;
		rigidBody.MoveRotation(Quaternion.Euler(newEuler));
	}
}
