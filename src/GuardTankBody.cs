/*
 * Tank body that, on top of AutoTankBody's reaction, swings its turret toward the direction damage
 * came from whenever that direction is non-zero, whatever the turret state.
 */
using UnityEngine;

public class GuardTankBody : AutoTankBody
{
    public override int ImplementDamage(Damage damage)
    {
        int damageDealt = base.ImplementDamage(damage);
        Vector3 dir = -damage.direction;
        if (dir != Vector3.zero)
        {
            ViewFieldTurret vt = baseTurret as ViewFieldTurret;
            vt.MakeTurretLookDir(dir);
        }
        return damageDealt;
    }
}
