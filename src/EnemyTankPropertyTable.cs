/*
 * Sets an enemy tank's health, armor and shell stats once at start according to the scene type,
 * then removes itself; scene types other than mission, random and infinity are left alone. Mission
 * stats come from the tier of the mission level. Random and infinity stats come from the player's
 * damage upgrade level, scaled by a shared static difficulty level.
 */
using UnityEngine;

public class EnemyTankPropertyTable : TankWorldBase
{
    /// <summary>
    /// These static difficulty levels are shared by every enemy, and each is capped at 10 when
    /// read.
    /// </summary>
    public static int randomModeTankLevel;
    public static int infinityModeTankLevel;
    public EnemyTankType enemyTankType;
    /// <summary>
    /// This is the start of tier 0; levelPos is measured from it.
    /// </summary>
    int l0 = 0;
    public int[] health = new int[] { 95, 280, 560, 1120, 2240 };
    public int[] armor = new int[] { 0, 20, 40, 60, 80 };
    public int[] damage = new int[] { 100, 200, 400, 800, 1600 };
    public int[] armorPierce = new int[] { 0, 20, 40, 60, 80 };
    /// <summary>
    /// These are tier thresholds on the mission level: levels 0–1 are tier 0, 2–4 tier 1, 5–8 tier
    /// 2, 9–12 tier 3, and 13 and up tier 4.
    /// </summary>
    int l1 = 2;
    int l2 = 5;
    int l3 = 9;
    int l4 = 13;
    void Start()
    {
        switch (BaseSceneController.GetSceneType())
        {
            case SceneType.MissionScene: SetMissionSceneProperty(); break;
            case SceneType.RandomScene: SetRandomSceneProperty(); break;
            case SceneType.InfinityScene: SetInfinitySceneProperty(); break;
            default: break;
        }
        Destroy(this);
    }

    private void SetMissionSceneProperty()
    {
        int tankTypeLevel = 0;
        int level = GetCurrentLoadLevel();
        int levelPos = 0;
        if(level < l1)
        {
            tankTypeLevel = 0;
            levelPos = level - l0;
        }
        else if(level < l2)
        {
            tankTypeLevel = 1;
            levelPos = level - l1;
        }
        else if(level < l3)
        {
            tankTypeLevel = 2;
            levelPos = level - l2;
        }
        else if(level < l4)
        {
            tankTypeLevel = 3;
            levelPos = level - l3;
        }
        else
        {
            tankTypeLevel = 4;
            levelPos = level - l4;
        }
        // levelPos is how far into its tier the level is, capped at 2. For example, level 6 gives
        // tier 2 with levelPos 1, and level 14 gives tier 4 with levelPos 1.
        levelPos = Mathf.Clamp(levelPos, 0, 2);
        BaseTankBody baseTankBody = GetComponent<BaseTankBody>();
        int stage = GetCurrentLoadStage();
        // The first level of stage 0 gets a fixed 50 health instead of the table value.
        if (stage == 0 && level == 0)
        {
            baseTankBody.maxHealth = baseTankBody.health = 50;
        }
        else
        {
            baseTankBody.maxHealth = baseTankBody.health = ValueController.GetEnemyTankHealth(enemyTankType, tankTypeLevel);
        }
        // Armor reaches the tier's value from the second level in the tier, and damage and pierce
        // from the third; before that they use the tier below, floored at 0. Level 6 (levelPos 1)
        // therefore gets armor level 2 and damage level 1, while level 0 gets 0 for both.
        int armorLevel = levelPos > 0 ? tankTypeLevel : tankTypeLevel - 1;
        if(armorLevel < 0)
        {
            armorLevel = 0;
        }
        baseTankBody.armor = ValueController.GetEnemyTankArmor(enemyTankType, armorLevel);
        int damageLevel = levelPos > 1 ? tankTypeLevel : tankTypeLevel - 1;
        if (damageLevel < 0)
        {
            damageLevel = 0;
        }
        if(baseTankBody.baseTurret != null)
        {
            baseTankBody.baseTurret.tankShellDamage.damage = ValueController.GetEnemyTankDamage(enemyTankType, damageLevel);
            baseTankBody.baseTurret.tankShellDamage.armorPierce = ValueController.GetEnemyTankArmorPierce(enemyTankType, damageLevel);
        }
        //第三阶段要求坦克初始位置和方向跟玩家坦克相同
        if (GetCurrentLoadStage() == 3)
        {
            AutoTankBody autoTankBody = baseTankBody as AutoTankBody;
            autoTankBody.ifResetPosition = true;
        }

    }

    private void SetRandomSceneProperty()
    {

        int level = randomModeTankLevel;
        if (level > 10)
        {
            level = 10;
        }
        // The base stats are the enemy table at the player's damage upgrade level, halved and
        // truncated, then multiplied by level + 1. A table health of 280 becomes 140, and at level
        // 3 it becomes 560.
        int playerTankDamageLevel = GetPlayerTankDamageLevel();
        int sourceHealth = (int)(ValueController.GetEnemyTankHealth(enemyTankType, playerTankDamageLevel) * 0.5f);
        int armor = (int)(ValueController.GetEnemyTankArmor(enemyTankType, playerTankDamageLevel) * 0.5f);
        int sourceDamage = (int)(ValueController.GetEnemyTankDamage(enemyTankType, playerTankDamageLevel) * 0.5f);
        int sourceArmorPierce = (int)(ValueController.GetEnemyTankArmorPierce(enemyTankType, playerTankDamageLevel) * 0.5f);
        int health = sourceHealth * (level + 1);
        int damage = sourceDamage * (level + 1);
        int armorPierce = sourceArmorPierce * (level + 1);
        BaseTankBody baseTankBody = GetComponent<BaseTankBody>();
        baseTankBody.maxHealth = baseTankBody.health = health;
        // Armor is always 0 here; only health, damage and pierce scale.
        baseTankBody.armor = 0;
        if (baseTankBody.baseTurret != null)
        {
            baseTankBody.baseTurret.tankShellDamage.damage = damage;
            baseTankBody.baseTurret.tankShellDamage.armorPierce = armorPierce;
        }

        if (GetCurrentLoadStage() == 3)
        {
            AutoTankBody autoTankBody = baseTankBody as AutoTankBody;
            autoTankBody.ifResetPosition = true;
        }
    }

    /// <summary>
    /// Uses the same scaling as the random scene, but with infinityModeTankLevel and without the
    /// stage 3 position reset.
    /// </summary>
    private void SetInfinitySceneProperty()
    {
        int level = infinityModeTankLevel;
        if (level > 10)
        {
            level = 10;
        }
        int playerTankDamageLevel = GetPlayerTankDamageLevel();
        int sourceHealth = (int)(ValueController.GetEnemyTankHealth(enemyTankType, playerTankDamageLevel) * 0.5f);
        int armor = (int)(ValueController.GetEnemyTankArmor(enemyTankType, playerTankDamageLevel) * 0.5f);
        int sourceDamage = (int)(ValueController.GetEnemyTankDamage(enemyTankType, playerTankDamageLevel) * 0.5f);
        int sourceArmorPierce = (int)(ValueController.GetEnemyTankArmorPierce(enemyTankType, playerTankDamageLevel) * 0.5f);
        int health = sourceHealth * (level + 1);
        int damage = sourceDamage * (level + 1);
        int armorPierce = sourceArmorPierce * (level + 1);
        BaseTankBody baseTankBody = GetComponent<BaseTankBody>();
        baseTankBody.maxHealth = baseTankBody.health = health;
        baseTankBody.armor = 0;
        if (baseTankBody.baseTurret != null)
        {
            baseTankBody.baseTurret.tankShellDamage.damage = damage;
            baseTankBody.baseTurret.tankShellDamage.armorPierce = armorPierce;
        }
    }

    int GetPlayerTankDamageLevel()
    {
        return DataBaseController.GetTankPropertyLevel(CurrentTank, TankProperty.Damage);
    }
}
