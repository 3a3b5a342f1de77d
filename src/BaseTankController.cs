/*
 * Base for input components, which hand a 2D move direction to the assigned tank body.
 */
using UnityEngine;

public abstract class BaseTankController : TankWorldBase
{
	public BaseTankBody baseTankBody;

	protected void  MoveTowards (Vector2 dir)
	{
		baseTankBody.MoveTowards (dir);
			
	}
}
