/*
 * Purchase button for one-time products (vip, space tank, vampire shell, package1) that darkens
 * once the item is owned. Init runs once from Start and checks current ownership. If the item is
 * owned, it disables the button at once; otherwise it subscribes to the matching
 * DataBaseController event, so a purchase or restore elsewhere disables it live. Once disabled,
 * Purchase shows the already-purchased alert instead of calling the base purchase. OnDestroy
 * removes all four handlers.
 */
using UnityEngine;

public class PackagePurchaseButton : BasePurchaseButton
{
    public UISprite sprite;
    /// <summary>
    /// Set only by DisableButton.
    /// </summary>
    bool alreadyPurchased = false;
    #region unity cal;

    /// <summary>
    /// Guards against subscribing to the same event twice if Init is called again.
    /// </summary>
    bool inited = false;

    void Start()
    {
        Init();
    }

    void OnDestroy()
    {
        DataBaseController.onGotVIP -= OnGotVIP;
        // Removing a handler that was never added is a no-op for C# events, so all four can be
        // removed unconditionally.
        DataBaseController.onTankUnlocked -= OnGotSpaceTank;
        DataBaseController.onTankShellUnlocked -= OnGotVampireTankShell;
        DataBaseController.onGotPackage1 -= OnGotPackage1;
    }

    void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        switch (price.productID)
        {
            case ProductID.vip:
                if (TankWorldBase.IsVIP)
                {
                    DisableButton();
                }
                else
                {
                    DataBaseController.onGotVIP += OnGotVIP;
                }
                break;
            case ProductID.space_tank:
                if (DataBaseController.IfTankUnlocked(TankType.SpaceTank))
                {
                    DisableButton();
                }
                else
                {
                    DataBaseController.onTankUnlocked += OnGotSpaceTank;
                }
                break;
            case ProductID.vampire_tank_shell:
                if (DataBaseController.IfTankShellUnlocked(TankShellType.VampireTankShell))
                {
                    DisableButton();
                }
                else
                {
                    DataBaseController.onTankShellUnlocked += OnGotVampireTankShell;
                }
                break;
            case ProductID.package1:
                if (DataBaseController.GetIfNewComerPackGot())
                {
                    DisableButton();
                }
                else
                {
                    DataBaseController.onGotPackage1 += OnGotPackage1;
                }
                break;
            // Coins, cubes, package2 and package3 can be bought repeatedly and are never disabled.
            default:
                break;
        }
    }

    public override PurchaseCallBack Purchase()
    {
        if (alreadyPurchased)
        {
            AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_AlreadyPuchased, true);
            // Returns Succeed without reaching base.Purchase, so nothing is bought again.
            return PurchaseCallBack.Succeed;
        }
        return base.Purchase();
    }

    void OnGotVIP()
    {
        DisableButton();
    }

    void OnGotSpaceTank(TankType tankType)
    {
        // onTankUnlocked fires for any tank, so only the space tank disables this button.
        if (tankType == TankType.SpaceTank)
        {
            DisableButton();
        }
    }

    void OnGotVampireTankShell(TankShellType type)
    {
        if (type == TankShellType.VampireTankShell)
        {
            DisableButton();
        }
    }

    void OnGotPackage1()
    {
        DisableButton();
    }

    void DisableButton()
    {
        // Only the tint and the flag change; the button stays clickable, and Purchase checks the
        // flag.
        sprite.color = Color.black;
        alreadyPurchased = true;
    }

    #endregion


}
