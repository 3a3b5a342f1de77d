/*
 * Tracks a per-tank experience level from 0 to 5, based on consecutive wins in random mode. A loss
 * resets the win streak. A win extends it, and once the streak reaches the threshold for the
 * current level, experience rises by one and the streak restarts.
 */
using UnityEngine;

public class TankExperienceController
{
    static int maxExperienceLevel = 5;

    public static int GetPlayerExperienceOfTank (TankType tankType)
    {
        // Advance Mode
        return DataBaseController.GetPlayerTankExperience (tankType);
    }
    public static void SetRandomModeTankWin (TankType tankType, bool win)
    {
        int experience = GetPlayerExperienceOfTank(tankType);
        // Tanks already at the maximum level stop tracking wins or losses.
        if (experience >= maxExperienceLevel)
        {
            return;
        }
        if (win == false)
        {
            DataBaseController.SetRandomModeTankWinTimes(tankType, 0);
        } 
        else
        {
            int winTimes = DataBaseController.GetRandomModeTankWinTimes(tankType);
            winTimes++;
            // For example, at experience 1 with 4 stored wins, this win makes 5, which meets the
            // level-1 threshold, so experience becomes 2 and the stored streak resets to 0.
            if (IfExperienceCanUpgrade(experience, winTimes))
            {
                winTimes = 0;
                DataBaseController.SetRandomModeTankWinTimes(tankType, winTimes);
                experience ++;
                DataBaseController.SetPlayerTankExperience(tankType, experience);
            }
            else
            {
                DataBaseController.SetRandomModeTankWinTimes(tankType, winTimes);
            }
        }
    }

    private static bool IfExperienceCanUpgrade(int ex, int winTimes)
    {
        // Wins needed to leave each level: 3, 5, 7, 7 and 10. Any other value never upgrades.
        switch (ex)
        {
            case 0:{ if(winTimes >= 3){return true;} return false;}
            case 1:{ if(winTimes >= 5){return true;} return false;}
            case 2:{ if(winTimes >= 7){return true;} return false;}
            case 3:{ if(winTimes >= 7){return true;} return false;}
            case 4:{ if(winTimes >= 10){return true;} return false;}
            default: return false;
        }
    }
}
