/*
 * Three shell variants that adjust their damage before the base initialisation. Armour-piercing
 * adds 50 to armorPierce, and blast scales damage by 1.5 truncated, so 15 becomes 22. Vampire
 * heals the damage source by half of each amount dealt, truncated, so 25 dealt heals 12.
 */
using UnityEngine;

public class ArmorPierceShell : BaseTankShell
{
    public override void InitTankShellProperty(Damage d, CampType oType)
    {
        Damage dn = d.Clone();
        dn.armorPierce = 50 + dn.armorPierce;
        base.InitTankShellProperty(dn, oType);
    }
}

public class BlastTankShell : BaseTankShell
{
    public override void InitTankShellProperty(Damage d, CampType oType)
    {
        Damage dn = d.Clone();
        dn.damage = (int) (dn.damage*1.5f);
        base.InitTankShellProperty(dn, oType);
    }
}

public class VampireTankShell : BaseTankShell
{
    public override void InitTankShellProperty(Damage d, CampType oType)
    {
        base.InitTankShellProperty(d, oType);
        damage.onImplementDamage += OnImplementDamage;
    }

    void OnImplementDamage(int damageAmount)
    {
        if (damage.damageSource != null)
        {
            // Healing goes to the first TankWorldLifeObject found on the damage source or its
            // children.
            TankWorldLifeObject life = damage.damageSource.GetComponentInChildren<TankWorldLifeObject>();
            if (life != null)
            {
                life.Health += (int) (damageAmount*0.5f);
            }
        }
    }

    void OnDestroy()
    {
        damage.onImplementDamage -= OnImplementDamage;
    }
}
