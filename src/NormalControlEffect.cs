/*
 * Default control effect that returns the direction unchanged; the tank body creates one lazily
 * when none is set.
 */
using UnityEngine;

public class NormalControlEffect : BaseControlEffect
{
	#region implemented abstract members of BaseControlEffect

	public override Vector2 MoveTowards (Vector2 originDir)
	{
		return originDir;
	}

	#endregion
}
