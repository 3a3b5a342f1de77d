/*
 * Raises onBgClick when the background is clicked; with no subscriber the click does nothing.
 */
using UnityEngine;

public class Fake2dViewBG : BaseViewController
{
    public delegate void OnBgClick();
    public event OnBgClick onBgClick;

    void OnClick()
    {
        if (onBgClick != null)
        {
            onBgClick();
        }
    }
}
