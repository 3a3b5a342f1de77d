/*
 * At start, puts a CatchFireDebuff on this collider with camp independent, the assigned Damage and
 * 5.
 */
using UnityEngine;

public class TestAddDebuff : MonoBehaviour {

    public Damage d;
    // Use this for initialization
	void Start () {
        CatchFireDebuff.AddDebuffTo(GetComponent<Collider>(), CampType.independent, d,5);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
