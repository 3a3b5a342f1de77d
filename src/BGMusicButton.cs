/*
 * Toggles background music on click and keeps the button sprite showing an open or closed horn to
 * match the controller's playing state.
 */
using UnityEngine;

public class BGMusicButton : MonoBehaviour {
	public UISprite sprite;
	void OnEnable ()
	{
		SetSprite (BGMusicController.BGMusicIsPlaying);
	}

	void OnClick()
	{
		BGMusicController.SharedBGMusicController.SwitchBgMusic();
		SetSprite (BGMusicController.BGMusicIsPlaying);
	}

	void SetSprite (bool open)
	{
		if (open) {
			sprite.spriteName = "Horn";
		} else {
			sprite.spriteName = "HornClose";
		}
	}
}
