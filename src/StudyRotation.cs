/*
 * At start, rotates the object about the cross product of the two up vectors so its up axis lines
 * up with world up.
 */
using UnityEngine;

public class StudyRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
        float angle = Mathf.Acos(Vector3.Dot(transform.up, Vector3.up));
        transform.Rotate(Vector3.Cross(transform.up, Vector3.up), angle * Mathf.Rad2Deg, Space.World);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
