/*
 * Per-tank settings component. SaveData writes the unlock flag and each of the seven upgrade
 * levels under the tank's type and a TankProperty key. Price and unlockCondition are never
 * written, so they come only from the component's serialized values.
 */
using UnityEngine;

public class TankData : BaseData {

	public TankType tankType;
	public bool unlocked; // 是否已解锁
	public int healthLevel;
	public int armorLevel;
	public int speedLevel;
	public int damageLevel;
	public int armorPierceLevel;
	public int skill1Level;
	public int skill2Level;
	public Currency price; // 坦克价格
	public TankUnlockCondition unlockCondition; // 坦克解锁条件

	public override void SaveData ()
	{
		DataBaseController.SetTankUnlocked(tankType, unlocked);

		DataBaseController.SetTankPropertyLevel(tankType, TankProperty.Health, healthLevel);
		DataBaseController.SetTankPropertyLevel(tankType, TankProperty.Armor, armorLevel);
		DataBaseController.SetTankPropertyLevel(tankType, TankProperty.Speed, speedLevel);
		DataBaseController.SetTankPropertyLevel(tankType, TankProperty.Damage, damageLevel);
		DataBaseController.SetTankPropertyLevel(tankType, TankProperty.ArmorPierce, armorPierceLevel);
		
		DataBaseController.SetTankPropertyLevel(tankType, TankProperty.Skill1Level, skill1Level);
		DataBaseController.SetTankPropertyLevel(tankType, TankProperty.Skill2Level, skill2Level);
	}
}
