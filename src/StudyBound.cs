/*
 * Prints the top Y of this object's collider bounds every frame.
 */
using UnityEngine;

public class StudyBound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        print(GetComponent<Collider>().bounds.max.y);
	}
}
