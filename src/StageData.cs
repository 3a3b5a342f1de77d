/*
 * Writes the stage's unlock flag and saves its direct child count as the stage's level count.
 */
using UnityEngine;

public class StageData : BaseData {

	public int stageIndex;
	public bool unlocked; // 是否解锁
	
	public override void SaveData ()
	{
		DataBaseController.SetStageUnlocked(stageIndex, this.unlocked);
		
		DataBaseController.SetStageLevelCount(stageIndex, transform.childCount);
	}
}
