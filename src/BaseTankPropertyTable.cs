/*
 * Applies a player tank's upgrade levels once at start. GetPropertyLevels fills the level fields,
 * then SetPropertyTable turns them into health, armor, speed and turret stats on the BaseTankBody
 * through ValueController and removes this component. Subclasses supply tankType and extend both
 * methods, reading the skill levels after the base call.
 */
using UnityEngine;

public abstract class BaseTankPropertyTable : TankWorldBase
{
    protected int healthLevel;
    protected int armorLevel;
    protected int speedLevel;
    protected int damageLevel;
    protected int armorPierceLevel;
    protected int firstSkillLevel;
    protected int secondSkillLevel;

    void Start()
    {
        SetPropertyTable();
    }

    protected virtual void SetPropertyTable()
    {
        GetPropertyLevels();
        BaseTankBody baseTankBody = GetComponent<BaseTankBody>();
        // Health starts at its maximum.
        baseTankBody.maxHealth = baseTankBody.health = ValueController.GetPlayerTankHealth(tankType, healthLevel);
        baseTankBody.armor = ValueController.GetPlayerTankArmor(tankType, armorLevel);
        baseTankBody.speed.originValue = ValueController.GetPlayerTankSpeed(tankType, speedLevel);
        if (baseTankBody.baseTurret != null)
        {
            baseTankBody.baseTurret.tankShellDamage.damage = ValueController.GetPlayerTankDamage(tankType, damageLevel);
            baseTankBody.baseTurret.tankShellDamage.armorPierce = ValueController.GetPlayerTankArmorPierce(tankType, armorPierceLevel);
            // The shell prefab is loaded by the current shell's name under tankShellRoot.
            baseTankBody.baseTurret.tankShellPrefab = Resources.Load<BaseTankShell>(ResourcePath.tankShellRoot + CurrentTankShell.ToString());
        }
        // Unity delays Destroy until the end of the frame, so overrides that run code after
        // base.SetPropertyTable still finish.
        Destroy(this);
    }

    protected virtual void GetPropertyLevels()
    {
        healthLevel = DataBaseController.GetTankPropertyLevel(tankType, TankProperty.Health);
        armorLevel = DataBaseController.GetTankPropertyLevel(tankType, TankProperty.Armor);
        speedLevel = DataBaseController.GetTankPropertyLevel(tankType, TankProperty.Speed);
        damageLevel = DataBaseController.GetTankPropertyLevel(tankType, TankProperty.Damage);
        armorPierceLevel = DataBaseController.GetTankPropertyLevel(tankType, TankProperty.ArmorPierce);
        firstSkillLevel = DataBaseController.GetTankPropertyLevel(tankType, TankProperty.Skill1Level);
        secondSkillLevel = DataBaseController.GetTankPropertyLevel(tankType, TankProperty.Skill2Level);
    }

    protected abstract TankType tankType
    {
        get;
    }
}
