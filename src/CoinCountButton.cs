/*
 * Shows the player's coin total on a label. Start reads it once, and after that the label follows
 * the value passed by DataBaseController.onCoinCountChanged until the button is destroyed. A click
 * opens the coin purchase window only when gotoPurchaseViewOnClick is set.
 */
using UnityEngine;

public class CoinCountButton : TankWorldBase 
{
	public UILabel countLabel;
	
	public bool gotoPurchaseViewOnClick = false;
	
	void Start()
	{
		DataBaseController.onCoinCountChanged += OnCoinCountChanged;
		Refresh();
	}
	
	void OnDestroy()
	{
		DataBaseController.onCoinCountChanged -= OnCoinCountChanged;	
	}
	
	public void Refresh()
	{
		int coin = DataBaseController.GetCoinCount();
		
		countLabel.text = IntToStringMoneyQuantity( coin );
	}
	
	public void Refresh( int count )
	{
		countLabel.text = IntToStringMoneyQuantity( count );
	}
	
	protected void OnCoinCountChanged( int c )
	{
		Refresh( c );
	}
	
	void OnClick()
	{
		if( gotoPurchaseViewOnClick ) 
		{
			PurchaseController.instance.ShowPurchaseWindow( PurchaseWindow.BuyCoinsWindow );
		}
	}
}
