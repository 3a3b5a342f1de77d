/*
 * Passes NGUI's click message on to any onCloseButtonClick listeners. With no listeners, a click
 * does nothing.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour {

    public delegate void OnCloseButtonClick();
    public event OnCloseButtonClick onCloseButtonClick;

	void OnClick()
	{
        if (onCloseButtonClick != null)
        {
            onCloseButtonClick();
        }
	}
}
