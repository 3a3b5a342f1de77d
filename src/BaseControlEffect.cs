/*
 * Hook that rewrites a stick direction before the tank body acts on it.
 */
using UnityEngine;

public abstract class BaseControlEffect
{
	public abstract Vector2 MoveTowards (Vector2 originDir);
}
