/*
 * Spins the object continuously, with planetRotation giving degrees per second about its local
 * axes.
 */
using UnityEngine;

public class SU_Planet : MonoBehaviour {
	public Vector3 planetRotation;
	Transform _cacheTransform;
	// Use this for initialization
	void Start () {
		_cacheTransform = transform;
	}
	
	void Update () {
		if (_cacheTransform != null) {

			_cacheTransform.Rotate(planetRotation * Time.deltaTime);
		}
	}
}
