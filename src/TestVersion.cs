/*
 * On wake, compares the local date with a fixed cutoff. From the cutoff on, it shows "Expired" in
 * red, sets StartSceneController.expired so Init returns early, and hides the target object.
 */
using UnityEngine;
using System;

public class TestVersion : MonoBehaviour {
	[SerializeField]
	private GameObject target;
	void Awake () {
		Time.timeScale = 1f;
		DateTime date = DateTime.Now;
		if (date.Year < 2017 || (date.Year == 2017 && date.Month < 6)) {
		} else {
			label.text = "Expired";
			label.color = Color.red;
			StartSceneController.expired = true;
			target.SetActive(false);
		}
	}

	public UILabel label;
}
