/*
 * Redeems an exchange code typed into a label. The code is hashed and sent to the server in a
 * query string, and the server's reply picks which reward is added to the local save data.
 * TryToGetExchangeCode starts the request coroutine. A network error only prints a log; otherwise
 * OnGotExchangeCode applies the reward and plays a success sound and alert. An empty reply counts
 * as a failure. A non-empty reply that matches no case still shows the success alert without
 * granting anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExchangeCodeButton : BaseNetReceiver {

	public UILabel label;

	/// <summary>
	/// The check runs once when the object wakes, so the button stays hidden for the rest of its
	/// life whenever the global switch is off at that moment.
	/// </summary>
	private void Awake()
	{
		if (!CommonSwitch.showExchangeCodeButton) {
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Empty: calling ConnectServer fetches nothing, so requests start only from
	/// TryToGetExchangeCode.
	/// </summary>
	public override void ConnectServer() {
	}

	public void TryToGetExchangeCode() {
		// Whatever text the label shows at the moment of the call is sent as the code.
		StartCoroutine(GetGiftByExchangeCode(label.text));
	}

	IEnumerator GetGiftByExchangeCode(string exchangeCode){
		// Only the double-MD5 digest of the code is put into the URL.
		string cryptoStr = Common.DoubleEncrypMd5(exchangeCode);
		string s = "code=" + cryptoStr;
		// The URL starts from Common.UrlBase, so the base address must already be set before this
		// runs.
		string combinUrl = Common.UrlBase + urlExchangeCode + s;
		print (combinUrl);
		WWW www = new WWW(combinUrl);
		// Waits for the request to finish before error and text are read.
		yield return www;
		//检查错误，如果无错误，执行后面的代码。
		if(www.error !=null)
		{
			print("php请求错误：代码为"+www.error);
		}
		else
		{
			print("兑换码返回值："+www.text);
			OnGotExchangeCode(www.text);
		}
	}

	/// <summary>
	/// Maps the server reply to a reward. Replies 0 to 3 add a coin pack and replies 4 to 7 add a
	/// cube pack, with amounts taken from IAPValues. For example, reply "2" reads the current coin
	/// count and stores it plus the coin_level3 quantity.
	/// </summary>
	void OnGotExchangeCode(string codeValue) {
		if (!string.IsNullOrEmpty(codeValue)) {
#region 购买功能的实现
			switch (codeValue) {
			case "0": {
					int i = DataBaseController.GetCoinCount ();
					DataBaseController.SetCoinCount (i += IAPValues.GetQuantity (ProductID.coin_level1), false);
				}
				break;
			case "1": {
					int i = DataBaseController.GetCoinCount ();
					DataBaseController.SetCoinCount (i += IAPValues.GetQuantity (ProductID.coin_level2), false);
				}
				break;
			case "2": {
					int i = DataBaseController.GetCoinCount ();
					DataBaseController.SetCoinCount (i += IAPValues.GetQuantity (ProductID.coin_level3), false);
				}
				break;
			case "3": {
					int i = DataBaseController.GetCoinCount ();
					DataBaseController.SetCoinCount (i += IAPValues.GetQuantity (ProductID.coin_level4), false);
				}
				break;
			case "4": {
					int i = DataBaseController.GetCubeCount ();
					DataBaseController.SetCubeCount (i += IAPValues.GetQuantity (ProductID.cube_level1), false);
				}
				break;
			case "5": {
					int i = DataBaseController.GetCubeCount ();
					DataBaseController.SetCubeCount (i += IAPValues.GetQuantity (ProductID.cube_level2), false);
				}
				break;
			case "6": {
					int i = DataBaseController.GetCubeCount ();
					DataBaseController.SetCubeCount (i += IAPValues.GetQuantity (ProductID.cube_level3), false);
				}
				break;
			case "7": {
					int i = DataBaseController.GetCubeCount ();
					DataBaseController.SetCubeCount (i += IAPValues.GetQuantity (ProductID.cube_level4), false);
				}
				break;
			// Grants VIP, then unlocks the next stage's tank for each stage whose last level is
			// already passed: stage index s unlocks the TankType value s+1. The loop stops one
			// short of the stage count. With 4 stages, only indexes 0, 1 and 2 are checked.
			case "8": {

					DataBaseController.SetIfIsVIP(true);
					int stageCount = DataBaseController.GetStageCount ();
					for (int stageIndex = 0; stageIndex < stageCount - 1; stageIndex++) {
						int levelCount = DataBaseController.GetStageLevelCount (stageIndex);
						if (DataBaseController.IfStageLevelPassed (stageIndex, levelCount - 1)) {
							DataBaseController.SetTankUnlocked ((TankType)(stageIndex + 1), true, false);
						}
					}

				}
				break;
			case "9": {
					DataBaseController.SetTankShellUnlocked (TankShellType.VampireTankShell, true, false);
				}
				break;
			case "10": {
					DataBaseController.SetTankUnlocked (TankType.SpaceTank, true, false);
				}
				break;
			// A fixed bundle of 1000 coins and 2 cubes. It is the only case that also marks the
			// newcomer pack as received.
			case "11": {
					int i = DataBaseController.GetCoinCount ();
					DataBaseController.SetCoinCount (i += 1000, false);
					int cube = DataBaseController.GetCubeCount ();
					DataBaseController.SetCubeCount (cube += 2, false);
					DataBaseController.SetNewComerPackGot (true);
				}
				break;
			// Replies 12, 13 and 100 are further fixed coin and cube bundles with no other side
			// effects.
			case "12": {
					int i = DataBaseController.GetCoinCount ();
					DataBaseController.SetCoinCount (i += 15000, false);
					int cube = DataBaseController.GetCubeCount ();
					DataBaseController.SetCubeCount (cube += 10, false);
				}
				break;
			case "13": {
					int i = DataBaseController.GetCoinCount ();
					DataBaseController.SetCoinCount (i += 65000, false);
					int cube = DataBaseController.GetCubeCount ();
					DataBaseController.SetCubeCount (cube += 35, false);
				}
				break;
			case "100":
				{
					int i = DataBaseController.GetCoinCount ();
					int cube = DataBaseController.GetCubeCount ();
					DataBaseController.SetCoinCount (i+1000 , false);
					DataBaseController.SetCubeCount (cube+5, false);
				}
				break;
			// An unknown non-empty reply grants nothing but still reaches the success sound and
			// alert below.
			default:
				break;
			}
#endregion
			//播放购买声音
			SoundController.Singleton.purchaseObjectSucceed.Play();
			AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_PuchsSucceed, true);
		} else {
			// Only a null or empty reply reaches the failure path; network errors never call this
			// method.
			SoundController.Singleton.error.Play ();
			AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_PuchsFailed, true);
		}
	}
}
