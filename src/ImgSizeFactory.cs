/*
 * At start, switches to a 1280×720 windowed resolution.
 */
using UnityEngine;

public class ImgSizeFactory : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Screen.SetResolution(1280, 720, false);
	}
}
