/*
 * Only the unlock flag is saved. Price and describeKey come from the component's own serialized
 * settings.
 */
using UnityEngine;

public class TankShellData : BaseData {

	public TankShellType tankShellType;
	public bool unlocked; // 是否已解锁
	public Currency price; // 坦克价格
	public string describeKey; // 描述当前坦克的特点

	public override void SaveData ()
	{
		DataBaseController.SetTankShellUnlocked(tankShellType, unlocked);
	}

}
