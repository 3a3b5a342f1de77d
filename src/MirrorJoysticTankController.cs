/*
 * Joystick controller that negates both axes and calls the body directly. The body still applies
 * its control effect, so combined with MirrorControlEffect the two inversions cancel out.
 */
using UnityEngine;

public class MirrorJoysticTankController : JoystickTankController
{


	protected override void OnJoystickMove (Vector2 move)
	{
		
		if (baseTankBody != null) {
			Vector2 mirror = new Vector2 (-move.x, -move.y);
			baseTankBody.MoveTowards (mirror);
		}
	}

}
