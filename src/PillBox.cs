/*
 * A fixed turret that fires enemy shells as soon as its cooldown allows, after an initial delay.
 */
using UnityEngine;

public class PillBox : BaseTurret
{
    public float delay;

    bool started;

    protected override void Start()
    {
        // The base Start runs first, so these shell settings override whatever it sets.
        base.Start();
        tankShellDamage.campType = CampType.enermy;
        tankShellDamage.damage = 300;
        tankShellDamage.armorPierce = 200;
    }

    protected override void Update()
    {
        base.Update();
        if (!started)
        {
            delay -= Time.deltaTime;
            if (delay <= 0)
            {
                started = true;
            }
        }
        // Once started, it fires every time the shell cooldown has ended.
        if (started && !tankShellTimeCD.isCDing)
        {
            Fire();
        }
    }
}
