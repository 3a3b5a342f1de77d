/*
 * A view controller that starts or stops a flicker on its joystick sprite.
 */
using UnityEngine;

public class JoyStickViewController : BaseViewController {
	public SpriteFlicker spriteFlicker;
	public void Fliker(bool play)
	{
		if (play) {
			spriteFlicker.StartFlicker ();
		} else {
			spriteFlicker.StopFlicker ();
		}
	}
}
