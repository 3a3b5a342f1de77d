/*
 * Shows the tank purchase panel only while the current tank is locked. It plays its tween forward
 * and fills the button from the tank data, or plays it back once the tank is unlocked. It
 * refreshes on enable, on a current-tank change and on any tank unlock.
 */
using UnityEngine;

public class PurchaseTankRoot : BasePlayTween 
{
	public PurchaseTankButton purchaseTankButton;

	void OnEnable()
	{
		Refresh();

		DataBaseController.onCurrentTankChanged += OnCurrentTankChanged;
		DataBaseController.onTankUnlocked += OnTankUnlocked;
	}

	void OnDisable()
	{
		DataBaseController.onCurrentTankChanged -= OnCurrentTankChanged;
		DataBaseController.onTankUnlocked -= OnTankUnlocked;
	}

	void Refresh()
	{
		if (DataBaseController.IfTankUnlocked(TankWorldBase.CurrentTank))
		{
			PlayTween(false);
		}
		else
		{
			PlayTween(true);
            TankData tankData = DataController.SharedDataController.GetTankData(TankWorldBase.CurrentTank);

			purchaseTankButton.SetWithTankData( tankData );
		}
	}

	void OnCurrentTankChanged()
	{
		Refresh();
	}

	/// <summary>
	/// Any unlock triggers a refresh, because the check always looks at the current tank.
	/// </summary>
	void OnTankUnlocked(TankType tType)
	{
		Refresh();
	}
    
}
