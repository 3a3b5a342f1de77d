/*
 * Confirm button in a gift choice view: it passes its coin-or-cube flag to
 * FreeGiftButton.GiftButtonClicked, then closes its view.
 */
using UnityEngine;

public class FreeGiftConfirmButton : MonoBehaviour
{
    public FreeGiftButton freeGiftButton;
    public BaseViewController viewController;
    public bool isCoinButton;

    void OnClick()
    {
        freeGiftButton.GiftButtonClicked(isCoinButton);
        viewController.PresentView(false);
    }

}
