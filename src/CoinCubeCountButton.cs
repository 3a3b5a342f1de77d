/*
 * Shows either the coin or the cube total, chosen by buttonType, and keeps it current through the
 * matching DataBaseController change event. When gotoPurchaseViewOnClick is set, a click opens the
 * matching purchase window.
 */
using UnityEngine;

public class CoinCubeCountButton : TankWorldBase 
{
	public CurrencyType buttonType = CurrencyType.Coin;
	
	public UILabel countLabel;
	
	public bool gotoPurchaseViewOnClick = false;
	
	void Start()
	{
		Refresh();
		// Any buttonType other than Coin, RealCurrency included, is handled as cube here and in
		// Refresh, OnDestroy and OnClick.
		if( buttonType == CurrencyType.Coin )
		{
			DataBaseController.onCoinCountChanged += OnCoinOrCubeCountChanged;
		}
		else
		{
			DataBaseController.onCubeCountChanged += OnCoinOrCubeCountChanged;
		}
	}
	
	void OnDestroy()
	{
		// Unsubscribes from the event Start picked, which holds only if buttonType is unchanged
		// since Start.
		if( buttonType == CurrencyType.Coin )
		{
			DataBaseController.onCoinCountChanged -= OnCoinOrCubeCountChanged;
		}
		else
		{
			DataBaseController.onCubeCountChanged -= OnCoinOrCubeCountChanged;
		}
	}
	
	public void Refresh()
	{
		int count = ( buttonType == CurrencyType.Coin ? DataBaseController.GetCoinCount() : DataBaseController.GetCubeCount() );
		
		countLabel.text = IntToStringMoneyQuantity( count );
	}
	
	public void Refresh( int count )
	{
		countLabel.text = IntToStringMoneyQuantity( count );
	}
	
	protected void OnCoinOrCubeCountChanged( int c )
	{
		Refresh( c );
	}
	
	void OnClick()
	{
		if( gotoPurchaseViewOnClick )
		{
			if( buttonType == CurrencyType.Coin )
			{
				PurchaseController.instance.ShowPurchaseWindow( PurchaseWindow.BuyCoinsWindow );
			}
			else
			{
				PurchaseController.instance.ShowPurchaseWindow( PurchaseWindow.BuyCubesWindow );
			}
		}
	}
}
