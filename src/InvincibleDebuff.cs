/*
 * Makes a tank invincible for a set time and pulses its mesh colours to show it. The colours are
 * restored and the invincible flag cleared when the debuff ends.
 */
using UnityEngine;

public class InvincibleDebuff : TemporaryDebuff
{
    TankWorldLifeObject tank;
    Color color;

    /// <summary>
    /// This stops Update from writing colours after the originals have been restored.
    /// </summary>
    bool removed;

    public override string FXPath
    {
        get
        {
            return string.Empty;
        }
    }

    protected override void Update()
    {
        // The base update runs first, since it may end the debuff during this frame.
        base.Update();

        if (removed)
            return;

        // The scale is 0.7 plus 0.3 times the sine of one full turn per second. It swings between
        // 0.4 and 1.0 once a second, for example 1.0 at a quarter second.
        float curScale = 0.7f + Mathf.Sin(Time.time * Mathf.Deg2Rad * 360) * 0.3f;

        foreach (MeshRenderer render in tank.MeshRenders)
        {
            // Reading material gives each renderer its own material instance, so only this tank's
            // colour changes.
            render.material.color = color * curScale;
        }
    }

    public override void InitWithProperty(float pDuration, float value)
    {
        base.InitWithProperty(pDuration, value);
        // The tank must be set before this runs, which is why AddDebuffTo assigns it first.
        tank.invincible = true;
    }

    public override void RemoveDebuff()
    {
        base.RemoveDebuff();
        foreach (MeshRenderer render in tank.MeshRenders)
        {
            render.material.color = color;
        }
        removed = true;
        tank.invincible = false;
    }

    /// <summary>
    /// This is the factory: it attaches the debuff, links the tank, starts the timer with value 0,
    /// and takes the base colour from the first mesh renderer.
    /// </summary>
    public static InvincibleDebuff AddDebuffTo(TankWorldLifeObject twlo, float time)
    {
        InvincibleDebuff debuff = twlo.gameObject.AddComponent<InvincibleDebuff>();
        debuff.tank = twlo;
        debuff.InitWithProperty(time, 0);
        debuff.color = twlo.MeshRenders[0].material.color;
        return debuff;
    }
}
