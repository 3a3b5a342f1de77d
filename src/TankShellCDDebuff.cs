/*
 * Changes a turret's shell cooldown by registering itself with the cooldown's total time.
 */
using UnityEngine;

public class TankShellCDDebuff : TemporaryDebuff
{
    /// <summary>
    /// The factory sets this before InitWithProperty runs.
    /// </summary>
    public BaseTurret targetTurret;

    public override string FXPath
    {
        get
        {
            return null;
        }
    }

    public override void InitWithProperty(float pDuration, float value)
    {
        base.InitWithProperty(pDuration, value);
        targetTurret.tankShellTimeCD.totalCDTime.AddDebuff(this);
    }

    public override void RemoveDebuff()
    {
        base.RemoveDebuff();
        targetTurret.tankShellTimeCD.totalCDTime.RemoveDebuff(this);
    }

    /// <summary>
    /// The debuff is attached to the turret's object, not the tank body. It returns null for a tank
    /// without a turret, so callers must check before calling InitWithProperty.
    /// </summary>
    public static TankShellCDDebuff AddDebuffTo(BaseTankBody btb)
    {
        if (btb.baseTurret != null)
        {
            TankShellCDDebuff debuff = btb.baseTurret.gameObject.AddComponent<TankShellCDDebuff>();
            debuff.targetTurret = btb.baseTurret;
            return debuff;
        }
        else
        {
            return null;
        }
    }
}
