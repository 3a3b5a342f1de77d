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
	float index;

	void Awake(){
		Init();
		if(startAtBegin)
			StartFlicker();
	}

	void Update()
	{
		if(startFlicker)
		{
			var targetC = Color.Lerp(originColor, targetColor, index > 1 ? 2 - index : index);
			foreach(var sp in sps)
			{
				if(sp != null)
					sp.color = targetC;
			}
			index += Time.unscaledDeltaTime;
			if(index > 2)
				index = 0;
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
		index = 0;
	}

	void Init(){
		if(inited)
			return;
		inited = true;
		if(dontIncludeChildren)
			sps = GetComponents<UIWidget>();
		else
			sps = GetComponentsInChildren<UIWidget>();
		originColor = sps[0].color;
	}
}
