/*
 * Shows the player's cube total on a label. Start reads it once, and after that the label follows
 * the value passed by DataBaseController.onCubeCountChanged until the button is destroyed. A click
 * opens the cube purchase window only when gotoPurchaseViewOnClick is set.
 */
using UnityEngine;

public class CubeCountButton : TankWorldBase 
{
	public UILabel countLabel;
	
	public bool gotoPurchaseViewOnClick = false;
	
	void Start()
	{
		DataBaseController.onCubeCountChanged += OnCubeCountChanged;
		Refresh();
	}
	
	void OnDestroy()
	{
		DataBaseController.onCubeCountChanged -= OnCubeCountChanged;	
	}
	
	public void Refresh()
	{
		int cube = DataBaseController.GetCubeCount();
		
		countLabel.text = IntToStringMoneyQuantity( cube );
	}
	
	public void Refresh( int count )
	{
		countLabel.text = IntToStringMoneyQuantity( count );
	}
	
	protected void OnCubeCountChanged( int c )
	{
		Refresh( c );
	}
	
	void OnClick()
	{
		if( gotoPurchaseViewOnClick ) 
		{
			PurchaseController.instance.ShowPurchaseWindow( PurchaseWindow.BuyCubesWindow );
		}
	}
}
