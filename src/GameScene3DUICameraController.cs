/*
 * Holds a static instance, set in Start, that turns a blur effect on the 3D UI camera on or off
 * and switches the UICamera component the opposite way.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class GameScene3DUICameraController : MonoBehaviour {
	public static GameScene3DUICameraController instance;
	public BlurOptimized blurEffect;
	public UICamera uiCamera;

	void Start () {
		instance = this;
	}
	
	public void BlurCamera(bool open)
	{
		blurEffect.enabled = open;
		uiCamera.enabled = !open;
	}
}
