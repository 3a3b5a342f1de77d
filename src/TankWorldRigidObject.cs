/*
 * Keeps a static registry of the rigidbodies of enabled objects. Each object adds its assigned
 * rigidbody on enable and removes it on disable, and GetListOfRigidObjects returns the shared list
 * itself rather than a copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankWorldRigidObject : TankWorldBase
{
	public Rigidbody rigidbody;

	private static List<Rigidbody> rigs = new List<Rigidbody> ();

	void OnEnable ()
	{
		AddToList (rigidbody);
	}

	void OnDisable ()
	{
		RemoveFromList (rigidbody);
	}

	public static  List<Rigidbody> GetListOfRigidObjects ()
	{
		return rigs;
	}

	static void AddToList (Rigidbody r)
	{
		rigs.Add (r);
	}

	static void RemoveFromList (Rigidbody r)
	{
		rigs.Remove (r);
	}

}
