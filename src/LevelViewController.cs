/*
 * Scroll view listing the levels of the stage in static stageIndex. On presenting, it reads the
 * level count, picks the index to centre on through LocateLevelIndex, and builds the items. On
 * hiding, it re-initialises the existing items so their tween delays match the direction. Awake
 * sets the static instance that buttons use to reach it.
 */
using UnityEngine;

public class LevelViewController : BaseScrollViewController
{
    public static int stageIndex;
	public static bool forward;

	public BasePlayTween energyView;

	public static int levelCount;

	private static bool setByOther = false;
	private static int locateLevelIndex;

	/// <summary>
	/// 关卡界面定位到最大的已解锁关卡，如果没赋值就自动定位。如果有赋值就定位到那个值。
	/// </summary>
	/// <value>The locate level index.</value>
	public static int LocateLevelIndex
	{
		get 
		{
			if (setByOther)
			{
				setByOther = false;
				return locateLevelIndex;
			}
			
			return LevelViewController.GetLastUnlockedLevel();
		}

		set 
		{
			locateLevelIndex = value;
			setByOther = true;
		}
	}

	public static LevelViewController instance;

	void Awake()
	{
		instance = this;
	}

	public override void PresentView(bool present)
	{
		if (present)
		{
			levelCount = DataBaseController.GetStageLevelCount(stageIndex);
            // Read once here, because each read clears a value set elsewhere.
            int locateLevelIndex = LocateLevelIndex;
			// Shared with LevelButton before the items are built, so their delays fan out from
			// this index.
			LevelButton.currentLocateIndex = locateLevelIndex;
			this.InitItemListWithCount(levelCount);
            LocateAtIndexItem(locateLevelIndex);
		}
		else
		{
			for (int i = 0, iEnd = items.Count; i < iEnd; i++)
			{
				items[i].InitWithIndex(i);
			}
		}

        if (!TankWorldBase.IsVIP)
        {
            if (energyView != null)
            {
                energyView.PlayTween(present);
            }   
        }


		base.PresentView(present);
	}

	/// <summary>
	/// Binary search that treats the unlocked levels as a prefix and returns the last unlocked
	/// index, or -1 when none is unlocked. With 5 levels and levels 0 to 2 unlocked: mid 2 is
	/// unlocked, so left becomes 3; mid 3 is locked, so right becomes 2; the loop ends and returns
	/// 2.
	/// </summary>
	static int GetLastUnlockedLevel()
	{
		int count = DataBaseController.GetStageLevelCount(stageIndex);
		int left = 0;
		int right = count - 1;
		int mid = 0;

		while (left <= right)
		{
			mid = (left + right) / 2;

			if (DataBaseController.IfStageLevelUnlocked(stageIndex, mid))
			{
				left = mid + 1;
			}
			else
			{
				right = mid - 1;
			}
		}
		
		return right;
	}
}
