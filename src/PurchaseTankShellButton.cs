/*
 * Purchase button for a tank shell. A successful purchase with a price that is not real currency
 * unlocks the shell in tankShellType, which the shell introduce controller assigns.
 */
using UnityEngine;

public class PurchaseTankShellButton : BasePurchaseButton 
{
    public TankShellType tankShellType;
    
    public override PurchaseCallBack Purchase()
    {
        var purchaseCalBack = base.Purchase();
        
        if (purchaseCalBack == PurchaseCallBack.Succeed && price.type != CurrencyType.RealCurrency)
        {
            DataBaseController.SetTankShellUnlocked(tankShellType, true, false);
        }
        
        return purchaseCalBack;
    }
}
