/*
 * Shows the current tank's localized name and introduction with a typewriter effect. It refreshes
 * on enable, and again whenever the current tank changes while enabled.
 */
using UnityEngine;

public class IntroduceTankViewController : BaseViewController 
{
	/// <summary>
	/// Null until the first Refresh, so that call always counts as a change and fills both labels.
	/// </summary>
	TankType? tankType;
	public UILocalize tankName;
	public UILocalize tankIntrol;

	void OnEnable()
	{
		Refresh();
		DataBaseController.onCurrentTankChanged += OnCurrentTankChanged;
	}

	void OnDisable()
	{
		DataBaseController.onCurrentTankChanged -= OnCurrentTankChanged;
	}

	void Refresh()
	{
		bool update = false;
		
		if (tankType != TankWorldBase.CurrentTank)
		{
			tankType = TankWorldBase.CurrentTank;
			update = true;
		}
		
		if (update)
		{
			tankName.Key = tankType.ToString();
			tankName.GetComponent<TypewriterEffect>().ResetToBeginningAndPlay();

			// The introduction key is the tank name with Introduce appended.
			tankIntrol.Key = tankType + "Introduce";
			tankIntrol.GetComponent<TypewriterEffect>().ResetToBeginningAndPlay();
		}
	}

	void OnCurrentTankChanged()
	{
		Refresh();
	}
}
