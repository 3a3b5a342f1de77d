/*
 * Every half second of scaled time, lights one more object in gos while earlier ones stay lit,
 * then hides them all and repeats. OnEnable restarts the cycle with everything hidden.
 */
using UnityEngine;

public class GoToArrow : TankWorldBase {
	public GameObject[] gos;
	int index = 0;
	float stepInterval = 0.5f;
	float lastUpdateTime = 0;


	void Update () {
		if (Time.time - lastUpdateTime > stepInterval) {
			lastUpdateTime = Time.time;

			index ++;
			if (index >= gos.Length) {
				index = -1;
				foreach (var go in gos) {
					go.SetActive (false);
				}
			} else {
				gos [index].SetActive (true);
			}
		}
	}

	void OnEnable () {
		foreach (var go in gos) {
			go.SetActive (false);
		}
		lastUpdateTime = Time.time;
		index = -1;
	}
}
