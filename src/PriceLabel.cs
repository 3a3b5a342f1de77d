/*
 * Price label tween that, on first play, is set never to disable its object when the tween
 * finishes.
 */
using UnityEngine;

public class PriceLabel : BasePlayTween 
{
	private bool inited;

	public override void PlayTween(bool forward)
	{
		Init();
		base.PlayTween(forward);
	}

	void Init()
	{
		if (!inited)
		{
			disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
            inited = true;
		}
	}
}
