/*
 * Shows text in a message box with a typewriter effect through a static instance set in Awake.
 * When typing finishes, it sends a CallBack message to an optional target object.
 */
using UnityEngine;

public class MessageBoxController : BaseViewController {
	public static MessageBoxController instance;

	public UILabel mbLabel;
	public TypewriterEffect typewriterEffect;

	public GameObject callBack;
	void Awake ()
	{
		instance = this;
	}

	public void ShowMessage(string str)
	{
		mbLabel.text = str;
		typewriterEffect.ResetToBeginningAndPlay ();
		PresentView (true);
	}

	public void OnTypeWriteFinished ()
	{
		if (callBack != null) {
			callBack.SendMessage ("CallBack", SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void ShowString(string str)
	{
		instance.ShowMessage (str);
	}
}
