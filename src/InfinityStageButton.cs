/*
 * Starts the infinity-mode scene on click. VIP players go straight in. Others spend one unit of
 * gasoline, and if that fails they are asked to pay a cube instead. The alert callback is
 * subscribed only for that prompt.
 */
using UnityEngine;

public class InfinityStageButton : MonoBehaviour
{
	void OnClick(){
		if(!TankWorldBase.IsVIP)
		{
			var succeed = TankGasolineController.Instance.ConsumeOnce();
			if(succeed)
			{
				LoadInfinityScene();
			}
			else
			{
				AlertView.CommonShowQueryAlertView(AlertView.AlertViewKey.Alt_NoEnergyUseCube);
				AlertView.onAlertViewCallBack += OnAlertViewCallBack;
			}
		}
		else
		{
			LoadInfinityScene();
		}

	}

	void OnAlertViewCallBack (bool confirm)
	{
		if(confirm)
		{
			var re = PurchaseController.Purchase(new Currency(CurrencyType.Cube, 0, 1));
			if(re == PurchaseCallBack.Succeed)
			{
				LoadInfinityScene();
			}
			else
			{
				PurchaseController.instance.ShowPurchaseWindow(re);
				SoundController.Singleton.error.Play();
			}
		}
		// The handler is removed after either answer, so a later, unrelated alert doesn't trigger
		// it.
		AlertView.onAlertViewCallBack -= OnAlertViewCallBack;
	}

	void LoadInfinityScene(){
		EnemyTankPropertyTable.infinityModeTankLevel = 0;
		// Resets the enemy tank level counter, then loads the infinity scene suffixed 0_0.
		LoadSceneController.LoadScene(SceneName.infinityPrefix + 0 + "_0");
	}	
}
