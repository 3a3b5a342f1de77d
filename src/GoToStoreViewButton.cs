/*
 * Button that opens the purchase window of its configured type and sets the static gotoStoreView
 * flag for other code to read; this class only ever sets it to true.
 */
using UnityEngine;

public class GoToStoreViewButton : MonoBehaviour
{

    /// <summary>
    /// Holds the most recently awakened button when several exist.
    /// </summary>
    public static GoToStoreViewButton instance;

    public static bool gotoStoreView = false;

    void Awake()
    {
        instance = this;
    }

    void OnClick()
    {
        GoToStoreView(type);
    }

    public PurchaseWindow type;

    #region public

    public void GoToStoreView(PurchaseWindow t)
    {
        gotoStoreView = true;
        PurchaseController.instance.ShowPurchaseWindow(t);
    }

    #endregion
}
