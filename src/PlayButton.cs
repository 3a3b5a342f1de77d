/*
 * Play button that raises the static onPlayButtonClick event before going to its target view.
 */
using UnityEngine;

public class PlayButton : GoToViewButton
{
	public delegate void OnPlayButtonClick();
	public static event OnPlayButtonClick onPlayButtonClick;
	
	public override void ShowTargetView()
	{
		if (onPlayButtonClick != null)
		{
			onPlayButtonClick();
		}
        
		base.ShowTargetView();
	}
}
