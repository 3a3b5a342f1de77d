/*
 * In review mode, shifts the object left as its base does, then sets the sprite width to 525.
 */
using UnityEngine;

public class ReviewModeGiftButtonControl : ReviewModeMovePos {

	public override void SetReviewMode ()
	{
		base.SetReviewMode ();
		GetComponent<UISprite> ().width = 525;
	}
}
