/*
 * Purchase button for one tank. SetWithTankData must run first to set the price, the tank type and
 * the unlock-condition text. Purchase then unlocks that tank when the base purchase succeeds with
 * a price that is not real currency.
 */
using UnityEngine;

public class PurchaseTankButton : BasePurchaseButton 
{
	public UILocalize unlockConditionLabel;
	TankType tankType;
	
	public override PurchaseCallBack Purchase()
	{
		PurchaseCallBack callBack = base.Purchase();
		// Real-currency results leave the tank untouched in this method.
		if (callBack == PurchaseCallBack.Succeed && price.type != CurrencyType.RealCurrency)
		{
			DataBaseController.SetTankUnlocked(tankType, true, false);
		}
		return callBack;

	}

	public void SetWithTankData(TankData tdata)
	{
		SetPrice(tdata.price);
		tankType = tdata.tankType;

        TankUnlockCondition condition;

        // VIP and non-VIP players get different unlock-condition keys.
        if (!TankWorldBase.IsVIP)
        {
            condition = TankUnlockCondition.UTC_crcyOnly;
        }
        else
        {
            condition = TankUnlockCondition.UTC_crcyOrPreFis;
        }

		unlockConditionLabel.Key = condition.ToString();
        unlockConditionLabel.GetComponent<TypewriterEffect>().ResetToBeginningAndPlay();
	}
}
