/*
 * Drives the tank body from joystick events. While enabled, it subscribes to the static joystick
 * move event and passes each direction to MoveTowards. When no body is assigned, it falls back to
 * a BaseTankBody on the same object.
 */
using UnityEngine;

public class JoystickTankController : BaseTankController
{


	protected virtual void Start ()
	{
		if (baseTankBody == null) {
			baseTankBody = GetComponent<BaseTankBody> ();
		}
	}

	protected virtual void OnEnable ()
	{
		BelrevioJoyStick.OnJoyStickMove += OnJoystickMove;
	}

	protected virtual void OnDisable ()
	{
		BelrevioJoyStick.OnJoyStickMove -= OnJoystickMove;
	}

	protected virtual void OnDestroy ()
	{
		BelrevioJoyStick.OnJoyStickMove -= OnJoystickMove;
	}

	protected virtual void OnJoystickMove (Vector2 move)
	{
		if (baseTankBody != null) {
			MoveTowards (move);
		}
	}
}
