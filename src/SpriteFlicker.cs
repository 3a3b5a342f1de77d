/*
 * Pulses the color of this widget, or of it and its children, between the original color and
 * targetColor. It uses unscaled time, so it keeps running when timeScale is zero.
 */
using UnityEngine;

public class SpriteFlicker : MonoBehaviour
{
	bool startFlicker;

	public Color targetColor = Color.white;
	public bool FlickerActived{
		get{return startFlicker;}
	}

	UIWidget[] sps;

	public bool dontIncludeChildren;

	bool inited;

	public Color TargetColor{
		set{targetColor = value;}
	}

	public bool startAtBegin;

	Color originColor;
	float phase;

	void Awake(){
		Init();
		if(startAtBegin)
			StartFlicker();
	}

	void Update()
	{
		if(startFlicker)
		{
			// phase runs from 0 to 2 and folds into a triangle wave, so phase 1.5 gives a blend of
			// 0.5. Each full pulse takes two seconds.
			var targetC = Color.Lerp(originColor, targetColor, phase > 1 ? 2 - phase : phase);
			foreach(var sp in sps)
			{
				if(sp != null)
					sp.color = targetC;
			}
			phase += Time.unscaledDeltaTime;
			if(phase > 2)
				phase = 0;
		}
	}

	public void StartFlicker(){
		if(!inited)
			Init();
		startFlicker = true;
	}

	public void StopFlicker(){
		if(!inited)
			Init();
		startFlicker = false;
		foreach(var sp in sps)
		{
			sp.color = originColor;
		}
		phase = 0;
	}

	void Init(){
		if(inited)
			return;
		inited = true;
		if(dontIncludeChildren)
			sps = GetComponents<UIWidget>();
		else
			sps = GetComponentsInChildren<UIWidget>();
		// The first widget's color serves as the original for all widgets, and StopFlicker
		// restores every widget to it. At least one UIWidget must exist.
		originColor = sps[0].color;
	}
}
