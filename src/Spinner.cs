using UnityEngine;

public class Spinner : TankWorldBase
{
	public enum Axis{
		up,
		forward,
		right
	}

	bool hasRigidBody;

	Vector3 a = Vector3.up;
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
			a = Vector3.up;
			break;
		
		case Axis.right:
			a = Vector3.right;
			break;
		
		case Axis.forward:
			a = Vector3.forward;
			break;
		
		default:
			break;
		}
	}

	void Update()
	{
		if(hasRigidBody)
			return;

		Vector3 r = rotateSpeed * Time.deltaTime * a;
		transform.Rotate(r);
	}

	void FixedUpdate(){
		if(!hasRigidBody)
			return;
		
		Vector3 previousRotationAngleEuler = transform.rotation.eulerAngles;
		Vector3 c = previousRotationAngleEuler
			+ rotateSpeed * Time.fixedDeltaTime * a;
		rigidBody.MoveRotation(Quaternion.Euler(c));
	}
}
