/*
 * Upgrade button for one property of the current tank. Refresh shows the coin price for the next
 * level, or Max at the top level. It reruns on enable, on a change to this property and on a tank
 * change. Purchase refuses in several cases but still returns Succeed; only a real purchase raises
 * the level by one.
 */
using UnityEngine;

public class PurchaseUpGradeButton : BasePurchaseButton 
{
	public TankType tankType;
	public TankProperty tankproperty;

	protected override void OnEnable()
	{
		base.OnEnable();

		Refresh();
		DataBaseController.onTankPropertyChanged += OnTankPropertyChanged;
		DataBaseController.onCurrentTankChanged += OnCurrentTankChanged;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		DataBaseController.onTankPropertyChanged -= OnTankPropertyChanged;
		DataBaseController.onCurrentTankChanged -= OnCurrentTankChanged;
	}
	
	public override PurchaseCallBack Purchase ()
	{
		int level = DataBaseController.GetTankPropertyLevel(TankWorldBase.CurrentTank, tankproperty);
		// At level 7 or more nothing is bought, and the method still reports Succeed.
		if (level >= 7)
		{
			return PurchaseCallBack.Succeed;
		}

        // tankType was set to the current tank by the last Refresh.
        if (!DataBaseController.IfTankUnlocked(tankType))
        {
            AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_PlsUnlockTankFst, true);
            return PurchaseCallBack.Succeed;
        }

        // Keeps the properties in step: a property already above the lowest cached level of all
        // properties cannot be upgraded. For example, with a minimum of 2, a property at 3 is
        // refused.
        if (level > UGTankProperty.GetMinPropertylevel())
        {
            return PurchaseCallBack.Succeed;
        }

        var purchaseSuccessful = base.Purchase();

		if (purchaseSuccessful == PurchaseCallBack.Succeed)
		{
			// Writes the level read before the purchase plus one.
			DataBaseController.SetTankPropertyLevel(TankWorldBase.CurrentTank, tankproperty, level + 1, false);
		}

		return purchaseSuccessful;
	}

    public void Refresh()
	{
		tankType = TankWorldBase.CurrentTank;

		int level = DataBaseController.GetTankPropertyLevel(tankType, tankproperty);

		// Max is shown only when a price label exists; otherwise a price is still set.
		if (level == TankWorldBase.TANKPTY_MAX_LEVEL && priceLabel != null)
		{
			priceLabel.text = "Max";
		}
		else
		{
			int price = ValueController.GetTankPropertyLevelPrice(level);
			
			// The price for the current level, taken from the level price table, is set as a coin
			// price.
			Currency currency = new Currency(CurrencyType.Coin, 0, 0); 
			currency.type = CurrencyType.Coin;
			currency.coinPrice = price;
			
			SetPrice( currency );
		}
	}
	
	/// <summary>
	/// Ignores changes to other tanks and to other properties.
	/// </summary>
	protected void OnTankPropertyChanged(TankType tType, TankProperty tankProperty, int propertyLevel)
	{
		if (tType == TankWorldBase.CurrentTank && tankProperty == tankproperty)
		{
			Refresh();
		}
	}
	
	protected void OnCurrentTankChanged()
	{
		Refresh();
	}

}
