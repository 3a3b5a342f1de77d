/*
 * Prints six doubling value tiers and their running total.
 */
using UnityEngine;

public class ValueDesign : MonoBehaviour {

	// Use this for initialization
	void Start () {
        int baseValue=120;
        int sum = 0;
        for (int i = 0; i < 6; i++)
        {
            // Tier i is 120·2^i: 120, 240, 480, 960, 1920, 3840, summing to 7560.
            int classSum = (int)(baseValue * Mathf.Pow(2, i));
            print("Level"+i+":"+classSum);
            sum += classSum;
            print("Level Sum:" + sum);
        }
        print("Sum:" + sum);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
