/*
 * Holds the purchase window and the static purchase logic. Purchase deducts coins or cubes when
 * the stored balance covers the price, returns a shortfall code otherwise, and hands real-money
 * prices to IAPController, returning IAPPurchaseUnknow. ShowPurchaseWindow presents this view and
 * opens the subview indexed by the window type.
 */
using UnityEngine;

public class PurchaseController : BaseViewController {

	public static PurchaseController instance;
	
	public BaseViewController[] targetViews;
	
	public BaseViewControlCenter viewControlCenter;
	
	public BaseViewController threeButtonView;
	
	//点击购买按钮时，present该 view
	public BaseViewControlCenter defaultViewControlCenter;
	
	public PurchaseController()
	{
		// instance is set at construction, before any Awake runs.
		instance = this;
	}
	
	public void ShowPurchaseWindow( PurchaseWindow windowType )
	{
		PresentView( true );
		// targetViews must be ordered to match PurchaseWindow's integer values.
		viewControlCenter.ShowTargetView( targetViews[ (int)windowType ] );	
	}
	
	/* 硬币不足时，会调用该函数 */
	public void ShowPurchaseWindow( PurchaseCallBack p )
	{
		// IAPPurchaseUnknow also opens the coin window; other codes, Succeed included, open
		// nothing.
		if( p == PurchaseCallBack.NoEnoughCoins || 
			p == PurchaseCallBack.IAPPurchaseUnknow )
		{
			ShowPurchaseWindow( PurchaseWindow.BuyCoinsWindow );
		}
		else if( p == PurchaseCallBack.NoEnoughCubes )
		{
			ShowPurchaseWindow( PurchaseWindow.BuyCubesWindow );
		}
	}
	
	public void Close()
	{
		viewControlCenter.CloseCurrentView();
		PresentView( false );
	}
	
	protected override void PlayCameraAnimation( bool present )
	{
		// Over the home view the camera animation runs only when presenting; closing leaves the
		// camera as it is.
		if( defaultViewControlCenter.currentActiveViewController is HomeViewController )
		{
			if( present )
			{
				CameraController.instance.PlayCameraAnimation( true );
			}
		}
		else
		{
			base.PlayCameraAnimation( present );
		}
	}
	
	public static PurchaseCallBack Purchase( Currency price )
	{	
		int count = 0;
		
		if( price.type == CurrencyType.Coin )
		{
			count = DataBaseController.GetCoinCount();
			// An exact balance succeeds and leaves 0.
			if( price.Count > count )
			{
				return PurchaseCallBack.NoEnoughCoins;
			}
			else
			{
				DataBaseController.SetCoinCount( ( count - price.Count ) );
				return PurchaseCallBack.Succeed;
			}
		}
		else if( price.type == CurrencyType.Cube )
		{			
			count = DataBaseController.GetCubeCount();
			if( price.Count > count )
			{
				return PurchaseCallBack.NoEnoughCubes;
			}
			else
			{
				DataBaseController.SetCubeCount( ( count - price.Count ) );
				return PurchaseCallBack.Succeed;
			}
		}
		else
		{
			IAPController.Instance.PurchaseByProductID( price.productID );
			return PurchaseCallBack.IAPPurchaseUnknow;			
		}
	}
}
