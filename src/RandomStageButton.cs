/*
 * Starts a random level on click, spending gasoline unless the player is VIP. When gasoline runs
 * out, it asks whether to pay with a cube instead. LoadRandomScene picks a random unlocked tank,
 * prepares its spawner and loads a scene named from the random prefix and the tank index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomStageButton : TankWorldBase 
{
	void OnClick()
	{
		if (!IsVIP)
		{
			bool hasEnoughGasoline = TankGasolineController.Instance.ConsumeOnce();
			
			if (hasEnoughGasoline)
			{
				LoadRandomScene();
			}
			else
			{
				AlertView.CommonShowQueryAlertView(AlertView.AlertViewKey.Alt_NoEnergyUseCube);
				AlertView.onAlertViewCallBack += OnAlertViewCallBack;
			}
		}
		else
		{
			LoadRandomScene();
		}

	}

	void LoadRandomScene()
	{
		// Collects every unlocked tank type. Random.Range with int bounds excludes the upper
		// bound, so each tank is equally likely.
		var all = System.Enum.GetValues(typeof(TankType));
		List<TankType> unlockeds = new List<TankType>();

		foreach (var item in all) 
		{
			TankType tankType = (TankType)item;
			if (DataBaseController.IfTankUnlocked(tankType))
			{
				unlockeds.Add(tankType);
			}
		}

		TankType randomTank = unlockeds[ Random.Range(0, unlockeds.Count) ];
		int randomTankIndex = (int)randomTank;

		TankSpawner.StaticInit(randomTank);
		// Tank index 0 gets one of three scene variants, 0 to 2, while other tanks use variant 0;
		// for example, tank 2 loads the prefix followed by 2_0.
		LoadSceneController.LoadScene(SceneName.randomPrefix+randomTankIndex+"_"+  (randomTankIndex == 0 ? Random.Range(0, 3) : 0));
	}

    void OnAlertViewCallBack(bool confirm)
    {
        if (confirm) 
        {
            var purchaseCallBack = PurchaseController.Purchase(new Currency(CurrencyType.Cube, 0, 1));
            
            if (purchaseCallBack == PurchaseCallBack.Succeed)
            {
                LoadRandomScene();
            }
            else
            {
                // A failed payment opens the purchase window and plays the error sound.
                PurchaseController.instance.ShowPurchaseWindow(purchaseCallBack);
                SoundController.Singleton.error.Play();
            }
        }
        // Runs on both answers, so one click never leaves a handler behind.
        AlertView.onAlertViewCallBack -= OnAlertViewCallBack;
    }

}
