/*
 * Reports in-app purchases to Umeng analytics. Start must run first: it opens the session with the
 * app key and the channel from Common, and it sets the pay source. BuyAnalytics then maps each
 * product to its fixed price and sends one payment event. The prices and the pay source are
 * static, so every instance and call shares them.
 */
using UnityEngine;

public class AnalyticsController : MonoBehaviour {

	static double coin_level1 = 6.00;
	static double coin_level2 = 10.00;
	static double coin_level3 = 15.00;
	static double coin_level4 ;

	static double cube_level1 = 6.00;
	static double cube_level2 = 15.00;
	static double cube_level3 = 29.00;
	static double cube_level4 ;

	static double vip = 10.00;

	static double vampire_tank_shell = 10.00;
	static double space_tank = 20.00;

	static double package1 = 0.10;
	static double package2 = 8.00;
	static double package3 = 20.00;

	/// <summary>
	/// Set only in Start. If BuyAnalytics runs before Start, it sends the enum's zero value as the
	/// source.
	/// </summary>
	static Umeng.GA.PaySource paySource;

	// Use this for initialization
	void Start () {
		Umeng.Analytics.StartWithAppKeyAndChannelId(AccountIDManager.umAppkey,Common.Channel.ToString());
		paySource = Umeng.GA.PaySource.Source10;
		Umeng.Analytics.SetLogEnabled(false);
	}


	/// <summary>
	/// Sends the price, the pay source, the product name, a quantity of 1 and a final 0. A
	/// ProductID with no case sends nothing. For example, package2 sends 8.00 under the name
	/// "package2".
	/// </summary>
	public static void BuyAnalytics(ProductID pid) {

		switch (pid)
		{
		case ProductID.coin_level1:
			Umeng.GA.Pay(coin_level1,paySource,pid.ToString(),1,0);
			break;
		case ProductID.coin_level2:
			Umeng.GA.Pay(coin_level2,paySource,pid.ToString(),1,0);
			break;
		case ProductID.coin_level3:
			Umeng.GA.Pay(coin_level3,paySource,pid.ToString(),1,0);
			break;
		case ProductID.coin_level4:
			Umeng.GA.Pay(coin_level4,paySource,pid.ToString(),1,0);
			break;
		case ProductID.cube_level1:
			Umeng.GA.Pay(cube_level1,paySource,pid.ToString(),1,0);
			break;
		case ProductID.cube_level2:
			Umeng.GA.Pay(cube_level2,paySource,pid.ToString(),1,0);
			break;
		case ProductID.cube_level3:
			Umeng.GA.Pay(cube_level3,paySource,pid.ToString(),1,0);
			break;
		case ProductID.cube_level4:
			Umeng.GA.Pay(cube_level4,paySource,pid.ToString(),1,0);
			break;
		case ProductID.vip:
			Umeng.GA.Pay(vip,paySource,pid.ToString(),1,0);
			break;
		case ProductID.vampire_tank_shell:
			Umeng.GA.Pay(vampire_tank_shell,paySource,pid.ToString(),1,0);
			break;
		case ProductID.space_tank:
			Umeng.GA.Pay(space_tank,paySource,pid.ToString(),1,0);
			break;
		case ProductID.package1:
			Umeng.GA.Pay(package1,paySource,pid.ToString(),1,0);
			break;
		case ProductID.package2:
			Umeng.GA.Pay(package2,paySource,pid.ToString(),1,0);
			break;
		case ProductID.package3:
			Umeng.GA.Pay(package3,paySource,pid.ToString(),1,0);
			break;
		}
	}
}
