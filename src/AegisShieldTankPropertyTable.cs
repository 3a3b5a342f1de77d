/*
 * Adds the shield tank's skill stats after the base stats: the shield cooldown comes from the
 * first skill level, and mortar damage and pierce from the second.
 */
using UnityEngine;

public class AegisShieldTankPropertyTable : PlayerTankPropertyTable 
{

    protected override void SetPropertyTable()
    {
        base.SetPropertyTable();
        AegisTank aegisTank = GetComponent<AegisTank>();
        aegisTank.firstSkillTimeCD.totalCDTime.Value = GetAegisShieldCD();
        aegisTank.mortarController.mortarDamage.damage = GetHellMortarDamage();
        aegisTank.mortarController.mortarDamage.armorPierce = GetHellMortarArmorPierce();
    }

    float GetAegisShieldCD()
    {
        // Level 0 gives 5.4 s, and level 2 gives 5.0 s.
        return 5.4f - firstSkillLevel * 0.2f;
    }

    int GetHellMortarDamage()
    {
        // The damage doubles with each level; level 3 gives 120 × 8 = 960.
        return 120 * (int)Mathf.Pow(2, secondSkillLevel);
    }

    int GetHellMortarArmorPierce()
    {
        return 20 * secondSkillLevel;
    }

    protected override TankType tankType
    {
        get 
        {
            return TankType.AegisTank;
        }
    }
}
