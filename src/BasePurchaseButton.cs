/*
 * Describes a price in coins, cubes or real money and drives a button that shows that price and
 * buys with it. Currency.Count picks the coin or cube amount by type. The button sends clicks to
 * PurchaseController.Purchase, then opens the purchase window and plays sounds based on the
 * result. For real-money prices it listens to DataBaseController.onCurrencyChanged while enabled
 * and shows the store price string for productID. A static table maps currency codes to display
 * symbols.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Currency
{
	public CurrencyType type;
	public int coinPrice;
	public int cubePrice;
	public string currencyPrice;
	public ProductID productID;
	
	public Currency( CurrencyType type = CurrencyType.Coin, int coin = 0, int cube = 0 )
	{
		this.type = type;
		this.coinPrice = coin;
		this.cubePrice = cube;
	}
	
	/// <summary>
	/// Real-money prices report 0 here; their amount is kept as text in currencyPrice.
	/// </summary>
	public int Count
	{
		get
		{
			switch( type )
			{
			case CurrencyType.Coin: return coinPrice;
			case CurrencyType.Cube: return cubePrice;
			default: return 0;
			}
		}
	}
}

public class BasePurchaseButton : BaseViewController 
{
	public Currency price;
	public UILabel priceLabel;
	
	public BasePlayTween coinModel;
	public BasePlayTween cubeModel;
	public BasePlayTween currencyUnitModel;
	
	/// <summary>
	/// Pairs of code:symbol separated by semicolons; spaces are stripped when parsed.
	/// </summary>
	public static string currencySignal = "USD:$; CAD:CA$; MXN:MX$; AUD:AU$; NZD:NZ$; JPY:¥; CNY:¥; SGD:S.$; HKD:HK$; TWD:NT$; IDR:Rp; INR:Rs; RUB:p.; TRY:TL; ILS:NIS; ZAR:R; SAR:SR; AED:AED; GBP:£; DKK:kr; SEK:kr; CHF:CHF; NOK:kr; Euro:€;";
	private string currentCurrency = "Undefined";
	
	protected virtual void OnEnable()
	{
		if( price.type == CurrencyType.RealCurrency )
		{
			RefreshCurrencyIfChanged();
			DataBaseController.onCurrencyChanged += OnCurrencyChanged;
		}
	}
	
	protected virtual void OnDisable()
	{
		if( price.type == CurrencyType.RealCurrency )
		{
			DataBaseController.onCurrencyChanged -= OnCurrencyChanged;		
		}
	}
	
	public virtual PurchaseCallBack Purchase()
	{
		PurchaseCallBack backType = PurchaseController.Purchase( price );
		// The real-money path always gets IAPPurchaseUnknow back from PurchaseController.Purchase,
		// so it is kept out of the window and error-sound handling.
		if( backType != PurchaseCallBack.Succeed && price.type != CurrencyType.RealCurrency )
		{
			/* 除非IAP 会需要直接打开页面，其他情况都会让 controller 打开 */
			PurchaseController.instance.ShowPurchaseWindow( backType );
		}
		
		if( backType != PurchaseCallBack.Succeed && price.type != CurrencyType.RealCurrency )
		{
			SoundController.Singleton.error.Play();
		}
		else if( backType == PurchaseCallBack.Succeed && price.type == CurrencyType.Coin )
		{
			// The success sound plays only for coin prices; cube successes are silent.
			SoundController.Singleton.purchaseSucceed.Play();
		}
		
		return backType;
	}
	
	public virtual void SetPrice( Currency p )
	{
		price = p;
		
		// Coin and cube prices show the formatted Count. A real-money price, or any price with no
		// label, goes to RefreshCurrency, which returns early when priceLabel is null.
		if( p.type != CurrencyType.RealCurrency && priceLabel != null )
		{
			priceLabel.text = IntToStringMoneyQuantity( p.Count );
		}
		else
		{
			RefreshCurrency();
		}
		
		// Shows the unit model matching the type and hides the other two, skipping any that are
		// unassigned.
		SetUnitModel( p.type );
	}
	
	protected virtual void OnClick()
	{
		Purchase();
	}
	
	void OnCurrencyChanged()
	{
		RefreshCurrencyIfChanged();
	}
	
	private void RefreshCurrencyIfChanged()
	{
		if( currentCurrency.ToLower() != DataBaseController.GetCurrency().ToLower() )
		{
			RefreshCurrency();
		}
	}
	
	void RefreshCurrency()
	{
		if( priceLabel == null )
		{
			return;
		}
		
		string currency = DataBaseController.GetIAPPrice( price.productID.ToString() );

		// An empty store price leaves both the label and currencyPrice unchanged.
		if( !string.IsNullOrEmpty( currency ) )
		{
			price.currencyPrice = currency;
			priceLabel.text = price.currencyPrice;
		}
		else
		{
			return;
		}
	}
	
	void SetUnitModel( CurrencyType t )
	{
		if( t == CurrencyType.Coin && coinModel != null )
		{
			coinModel.PlayTween( true );
		}
		else if( coinModel != null )
		{
			coinModel.PlayTween( false );
		}
		
		if( t == CurrencyType.Cube && cubeModel != null )
		{
			cubeModel.PlayTween( true );
		}
		else if( cubeModel != null )
		{
			cubeModel.PlayTween( false );
		}
		
		if( t == CurrencyType.RealCurrency && currencyUnitModel != null )
		{
			currencyUnitModel.PlayTween( true );
		}
		else if( currencyUnitModel != null )
		{
			currencyUnitModel.PlayTween( false );
		}
	}
	
	static Dictionary<string, string> cSignal;
	/// <summary>
	/// Builds the table on first call, lower-casing codes so that lookups ignore case; for example
	/// "CAD" gives "CA$", and unknown codes give "?". Dictionary.Add throws on a repeated code, so
	/// each code may appear only once in currencySignal.
	/// </summary>
	static string GetSignalByCurrency( string cid )
	{
		if( cSignal == null )
		{
			cSignal = new Dictionary<string, string>();
			
			string oriString = currencySignal.Replace( " ", string.Empty );
			string[] pairs = oriString.Split( ';' );
			foreach( string p in pairs )
			{
				string[] infos = p.Split( ':' );
				// Skips the empty piece after the trailing semicolon and any entry without a
				// colon.
				if( infos.Length < 2 )
				{
					continue;
				}
				
				cSignal.Add( infos[0].ToLower(), infos[1] );
			}
		}
		
		if( cSignal.ContainsKey( cid.ToLower() ) )
		{
			return cSignal[ cid.ToLower() ];
		}
		
		return "?";
	}
	
	public static string GetAllCurrencySignal()
	{
		// The result is "?" followed by every symbol in string order, repeats included, so "kr"
		// appears three times.
		string res = "?";
		
		string oriString = currencySignal.Replace( " ", string.Empty );
		string[] pairs = oriString.Split( ';' );
		foreach( string p in pairs )
		{
			string[] infos = p.Split( ':' );
			if( infos.Length < 2 )
			{
				continue;
			}
			
			res += infos[ 1 ];
		}
		
		return res;
	}
}
