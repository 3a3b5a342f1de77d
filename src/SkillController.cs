/*
 * Abstract world object whose subclasses must handle their own death.
 */
using UnityEngine;

public abstract class SkillController : TankWorldObject
{
	protected abstract void OnDead ();
}
