/*
 * Slows a tank body by registering itself with the body's speed value.
 */
using UnityEngine;

public class SpeedDebuff : TemporaryDebuff
{
    public BaseTankBody cacheTankBody;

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
        cacheTankBody.speed.AddDebuff(this);
    }

    public override void RemoveDebuff()
    {
        base.RemoveDebuff();
        cacheTankBody.speed.RemoveDebuff(this);
    }

    /// <summary>
    /// The factory only attaches the debuff and links the body. InitWithProperty must be called
    /// afterwards, because that is where the slowdown is registered.
    /// </summary>
    public static SpeedDebuff AddDebuffTo(BaseTankBody btb)
    {
        SpeedDebuff debuff = btb.gameObject.AddComponent<SpeedDebuff>();
        debuff.cacheTankBody = btb;
        return debuff;
    }
}
