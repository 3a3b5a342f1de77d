/*
 * Adds the space tank's skill stats: the swap cooldown comes from the first skill level, and bomb
 * damage and pierce from the second.
 */
using UnityEngine;

public class SpaceTankTable : PlayerTankPropertyTable
{
    protected override void SetPropertyTable()
    {
        base.SetPropertyTable();
        SpaceTank spaceTank = GetComponent<SpaceTank>();
        spaceTank.firstSkillTimeCD.totalCDTime.Value = GetSpaceExchangeCD();
        spaceTank.spaceTankSpaceBombController.bombDamage.damage = GetUnrealBombDamage();
        spaceTank.spaceTankSpaceBombController.bombDamage.armorPierce = GetUnrealBombArmorPierce();
    }

    private float GetSpaceExchangeCD()
    {
        // The cooldown is 3.0 s at level 0 and 2.2 s at level 4.
        return 3.0f - 0.2f * firstSkillLevel;
    }

    private int GetUnrealBombDamage()
    {
        // Level 4 gives 400 × 16 = 6400 damage, with pierce 80.
        return 400 * (int)Mathf.Pow(2, secondSkillLevel);
    }

    private int GetUnrealBombArmorPierce()
    {
        return 20 * secondSkillLevel;
    }

    protected override TankType tankType
    {
        get
        {
            return TankType.SpaceTank;
        }
    }
}
