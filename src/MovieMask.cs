/*
 * In teaching and skill-showing scenes, shows every mask and hides every listed object at start;
 * other scenes are left as they are.
 */
using UnityEngine;

public class MovieMask : MonoBehaviour {
	public GameObject[] masks;
	public GameObject[] hideObjects;

	// Use this for initialization
	void Start () {
		if (BaseSceneController.GetSceneType() == SceneType.TeachScene || BaseSceneController.GetSceneType() == SceneType.ShowSkillScene) {
			foreach (var mask in masks) {
				mask.SetActive(true);
			}

			foreach (var obj in hideObjects) {
				obj.SetActive(false);
			}
		}

	}
}
