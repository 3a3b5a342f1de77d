/*
 * A popup tied to a product that closes on a background click, a close-button click or a
 * successful purchase of its productID. Handlers are attached when the popup is shown and detached
 * when it is hidden. Subclasses replace the closing step by overriding
 * OnBgClickOrPurchasedCallBack.
 */
using UnityEngine;

public class BaseFake2DViewController : BaseViewController
{
    public Fake2dViewBG bgVC;
    public ProductID productID;
    public CloseButton closeButton;

    public override void PresentView(bool present)
    {
        base.PresentView(present);
        bgVC.PresentView(present);
        if (present)
        {
            bgVC.onBgClick += OnBgClick;
            closeButton.onCloseButtonClick += OnBgClick;
            IAPController.onPurchaseSucceed += OnPurchaseSucceed;
        }
        else
        {
            bgVC.onBgClick -= OnBgClick;
            closeButton.onCloseButtonClick -= OnBgClick;
            IAPController.onPurchaseSucceed -= OnPurchaseSucceed;
        }
    }

    void OnBgClick()
    {
        OnBgClickOrPurchasedCallBack();
    }

    void OnPurchaseSucceed(ProductID pid)
    {
        // Purchases of other products are ignored.
        if (pid == productID)
        {
            OnBgClickOrPurchasedCallBack();
        }
    }

    protected virtual void OnBgClickOrPurchasedCallBack()
    {
        PresentView(false);
    }
}
