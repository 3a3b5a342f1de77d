/*
 * Writes the unlock flag and the cube-reward flag for one level, keyed by its stage index and
 * level index.
 */
using UnityEngine;

public class LevelData : BaseData {

	public int stageIndex;
	public int levelIndex;
	public bool unlocked; // 是否解锁
	public bool hasGotMarchineCube; // 是否已经领取了机器人魔方的奖励

	public override void SaveData ()
	{
		DataBaseController.SetStageLevelUnlocked(stageIndex, levelIndex, this.unlocked);
		DataBaseController.SetStageLevelGotCube(stageIndex, levelIndex, this.hasGotMarchineCube);
	}

}
