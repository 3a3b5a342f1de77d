/*
 * Loops a list of sprite names on a UI sprite at fps frames per second.
 */
using UnityEngine;

public class UIFrameAnimationPlayer : MonoBehaviour {
	public UISprite sprite;
	public float fps;
	public string[] spriteNames;

	int currentFrame;
	float lastUpdateTime;

	void Start() {
		lastUpdateTime = Time.realtimeSinceStartup;
	}

	void Update() {
		// Real time is used, so the animation runs even when the time scale is 0. At fps 10 the
		// frame advances once more than 0.1 s has passed, by at most one frame per Update.
		if (Time.realtimeSinceStartup - lastUpdateTime > 1f / fps) {
			// The counter advances before the sprite is set, so the first frame this code shows is
			// index 1, and it wraps back to 0 after the last name.
			++currentFrame;
			if (currentFrame >= spriteNames.Length) {
				currentFrame = 0;
			}
			sprite.spriteName = spriteNames[currentFrame];
			lastUpdateTime = Time.realtimeSinceStartup;
		}
	}
}
