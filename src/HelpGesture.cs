/*
 * A tween player whose resetOnPlay is switched on when it wakes.
 */
using UnityEngine;

public class HelpGesture : BasePlayTween
{
	void Awake ()
	{
		resetOnPlay = true;
	}
}
