/*
 * Writes the version, currency, coins and cubes to storage. It also saves the number of active
 * StageData components under this object as the stage count.
 */
using UnityEngine;

public class GlobalData : BaseData {

	public string currentVersion = "1.0";
	string currency = string.Empty;
	public int coins; // 游戏币数量
	public int cubes; // 魔方数量

	public override void SaveData ()
	{
		DataBaseController.SetCurrentVersion(currentVersion);

		DataBaseController.SetCurrency(currency);
		DataBaseController.SetCoinCount(coins);
		DataBaseController.SetCubeCount(cubes);
		
		StageData[] stageDatas = GetComponentsInChildren<StageData>(); // 关卡数
		DataBaseController.SetStageCount(stageDatas.Length);
	}
}
