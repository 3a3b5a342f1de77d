/*
 * Adds the fire tank's skill stats: the first skill's cooldown and the fire damage, both taken
 * from the first skill level.
 */
using UnityEngine;

public class FireTankPropertyTable : PlayerTankPropertyTable 
{
    protected override void SetPropertyTable()
    {
        base.SetPropertyTable();
        FireTank fireTank = GetComponent<FireTank>();
        fireTank.firstSkillTimeCD.totalCDTime.Value = GetFlySystemCD();
        // This is an exact type match, so a turret whose type derives from FireTankTurret does not
        // receive the fire damage.
        if(fireTank.baseTurret != null && fireTank.baseTurret.GetType() == typeof(FireTankTurret))
        {
            FireTankTurret fireTankTurret = fireTank.baseTurret as FireTankTurret;
            fireTankTurret.fireSystemController.damageOfFire.damage = GetFireSystemDamage();            
        }
    }

    float GetFlySystemCD()
    {
        // The cooldown is 3.2 s at level 0 and 2.8 s at level 4.
        return 3.2f - firstSkillLevel * 0.1f;
    }

    int GetFireSystemDamage()
    {
        return 80 * (int)Mathf.Pow(2, firstSkillLevel);
    }

    protected override TankType tankType
    {
        get 
        {
            return TankType.FireTank;
        }
    }
}
