/*
 * Left or right arrow that cycles the current tank through every TankType with wraparound. It
 * shows how many tanks remain in its direction.
 */
using UnityEngine;

public class SwitchTankButton : CurrentTankChangeObserver 
{
	public LeftRightDirection direction;
	public UILabel lastCount;
	
	void OnClick()
	{
		string[] allTankType = System.Enum.GetNames(typeof(TankType));
		int currentTankIndex = (int)CurrentTank;
		
		if (direction == LeftRightDirection.right)
		{
			currentTankIndex++;
			// Treats enum values as positions 0 to count-1; with 4 types, index 3 steps to 4 and
			// wraps to 0.
			if (currentTankIndex + 1 > allTankType.Length)
			{
				currentTankIndex = 0;
			}
		}
		
		else
		{
			currentTankIndex--;
			if (currentTankIndex < 0)
			{
				currentTankIndex = allTankType.Length - 1;
			}
		}
		
		TankType tankType = (TankType)System.Enum.Parse(typeof(TankType), allTankType[currentTankIndex]);
		CurrentTank = tankType;
	}
	
	
	public override void Refresh ()
	{
		TankType tankType = CurrentTank;
		
		int tankIndex = (int)tankType;
		int apperCount = 0;
		
		if (direction == LeftRightDirection.right)
		{
			// For example, with TankTypeCount 4 and tank 1, the right arrow shows 2 and the left
			// shows 1.
			apperCount = TankTypeCount - (tankIndex+1);
		}
		else
		{
			apperCount = tankIndex;
		}
		
		lastCount.text = apperCount.ToString();
	}
}
