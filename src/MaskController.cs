/*
 * Covers the screen with a fully opaque mask at Start and hides it 0.3 seconds later.
 */
using UnityEngine;

public class MaskController : BaseViewController {

    public static MaskController instance;

    public UISprite maskSp;

    void Awake()
    {
        instance = this;
    }

	void Start () 
    {
        maskSp.alpha = 1;

		// Invoked by name, so renaming ShowMask breaks it.
		Invoke("ShowMask", 0.3f);
	}

    void ShowMask()
    {
        PresentView(false);
    }
}
