/*
 * Adds the puppet tank's skill stats: the first skill's cooldown and the turret's missile damage
 * and pierce.
 */
using UnityEngine;

public class PuppetTankPropertyTable : PlayerTankPropertyTable 
{

    protected override void SetPropertyTable()
    {
        base.SetPropertyTable();
        PuppetTank puppetTank = GetComponent<PuppetTank>();
        puppetTank.firstSkillTimeCD.totalCDTime.Value = GetPuppetControlCD();

        PuppetTankTurret puppetTankTurret = puppetTank.baseTurret as PuppetTankTurret;
        puppetTankTurret.missileController.missileDamage.damage = GetPuppetMissileDamage();
        puppetTankTurret.missileController.missileDamage.armorPierce = GetPuppetMissileArmorPierce();
    }

    float GetPuppetControlCD()
    {
        // This cooldown grows with the level: 5.0 s at level 0 and 6.0 s at level 2.
        return 5 + firstSkillLevel * 0.5f;
    }

    int GetPuppetMissileDamage()
    {
        // The damage is 200 at level 0 and doubles each level, reaching 1600 at level 3.
        return 200 * (int)Mathf.Pow(2, secondSkillLevel);
    }

    int GetPuppetMissileArmorPierce()
    {
        return 20 * secondSkillLevel;
    }

    protected override TankType tankType
    {
        get 
        {
            return TankType.PuppetTank;
        }
    }
}
