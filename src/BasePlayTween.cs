/*
 * Plays every UITweener under the target object that shares the chosen group, and fires the
 * onFinished delegates and OnTweenFinish once the last of them ends. PlayTween activates the
 * target, collects its tweens into mTweens and sets isPlaying. Update then polls those tweens each
 * frame and passes the first enabled one's factor to OnTweenUpdate. Once no tween in the group is
 * enabled, it deactivates the target if every tween in the group ended in the direction that
 * disableWhenFinished names.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasePlayTween : TankWorldBase{
	
	#region variables NGUI

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public GameObject tweenTarget;
	public int tweenGroup = 0;
	internal UITweener[] mTweens;
	internal AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;
	internal bool resetOnPlay = false;
	
	int mActive = 0;
	bool isPlaying = false;
	#endregion

	protected virtual void Update () {
		if (isPlaying && disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable && mTweens != null)
		{
			bool finished = true;
			bool properDirection = true;
			
			for (int i = 0, imax = mTweens.Length; i < imax; ++i)
			{
				UITweener tw = mTweens[i];
				if (tw.tweenGroup != tweenGroup) continue;
				
				if (tw.enabled)
				{
					finished = false;
					OnTweenUpdate(tw.tweenFactor);
					break;
				}
				// The cast compares the two NGUI enums by value, so DisableAfterReverse matches a
				// tween that last played in Reverse.
				if ((int)tw.direction != (int)disableWhenFinished) properDirection = false;
			}
			if(finished){
				if (properDirection){
                    NGUITools.SetActive(tweenTarget, false);
                }
				isPlaying = false;
				mTweens = null;
			}
		}
	}
	
	#region playtween
	public virtual void PlayTween(bool forward = true){	
		isPlaying = true;
		mActive = 0;
        tweenTarget.SetActive(true);
		mTweens = tweenTarget.GetComponentsInChildren<UITweener>();
		
		if (mTweens.Length == 0)
		{
		}
		else
		{
			for (int i = 0, imax = mTweens.Length; i < imax; ++i)
			{
				UITweener tw = mTweens[i];
				if (tw.tweenGroup == tweenGroup){	
					// If the object is disabled, don't worry about animating it
                    if (!NGUITools.GetActive(tweenTarget))
					{
                        NGUITools.SetActive(tweenTarget, true);
					}
					mActive++;
					if (resetOnPlay){
						tw.ResetToBeginning();
					}
					// The oneShot flag removes each callback after it fires. mActive counts the
					// matching tweens, so OnFinished acts only when the last one ends.
					EventDelegate.Add(tw.onFinished, OnFinished, true);
					tw.Play(forward);
				}
			}
		}
	}
	
	protected virtual void OnTweenFinish(){
		
	}
	void OnFinished(){
		if( -- mActive == 0){
			EventDelegate.Execute(onFinished);
			OnTweenFinish();
		}
	}
	protected virtual void OnTweenUpdate(float factor){
		
	}
	#endregion
}
