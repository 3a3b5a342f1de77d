/*
 * Chooses where a player tank's upgrade levels come from. They are tied to the mission level in
 * develop mode or on the Steam channel, all zero in the teaching and skill-show scenes, and
 * otherwise read from the stored upgrade levels.
 */
using UnityEngine;

public abstract class PlayerTankPropertyTable : BaseTankPropertyTable 
{
    protected override void GetPropertyLevels()
    {
        if (DevelopMode || Common.Channel == MarketChannel.STEAM)
        {
            int loadLevel = GetCurrentLoadLevel();
            int level;
            if (loadLevel < 2)
            {
                level = 0;
            }
            else if (loadLevel < 5)
            {
                level = 1;
            }
            else if (loadLevel < 9)
            {
                level = 2;
            }
            else if (loadLevel < 13)
            {
                level = 3;
            }
            else
            {
                level = 4;
            }
            // Uses the same thresholds as the enemy mission tiers, so every stat and skill matches
            // the level's tier; mission level 6 gives 2.
            healthLevel = armorLevel = speedLevel = damageLevel = armorPierceLevel = firstSkillLevel = secondSkillLevel = level;
        }
        else if(BaseSceneController.GetSceneType() == SceneType.TeachScene || BaseSceneController.GetSceneType() == SceneType.ShowSkillScene)
        {
            healthLevel = armorLevel = speedLevel = damageLevel = armorPierceLevel = firstSkillLevel = secondSkillLevel = 0;
        }
        else
        {
            base.GetPropertyLevels();
        }
    }
}
