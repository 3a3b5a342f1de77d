// Replacement for NGUI: TypewriterEffect, reveals its label's text a few characters per second.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	string mFullText;
	float mTime;
	bool mActive = true;

	// Takes the label's current text as the text to type and starts again from nothing.
	public void ResetToBeginningAndPlay()
	{
		UILabel label = GetComponent<UILabel>();
		mFullText = label.text;
		label.text = "";
		mTime = 0f;
		mActive = true;
		enabled = true;
	}

	void Update()
	{
		if (!mActive) return;
		UILabel label = GetComponent<UILabel>();
		if (mFullText == null) { mFullText = label.text; label.text = ""; }
		mTime += Time.unscaledDeltaTime;
		int shown = Mathf.Min(mFullText.Length, Mathf.FloorToInt(mTime * Mathf.Max(charsPerSecond, 1)));
		label.text = mFullText.Substring(0, shown);
		if (shown < mFullText.Length) return;
		mActive = false;
		EventDelegate.Execute(onFinished);
	}
}
