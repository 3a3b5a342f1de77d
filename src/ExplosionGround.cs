/*
 * A hazard that destroys anything it touches: it sets maximal damage and pierce for the
 * independent camp. It can trigger any number of times and is never removed after exploding.
 */
using UnityEngine;

public class ExplosionGround : ExplosionObject
{
    void Start()
    {
        damage.damage = int.MaxValue;
        damage.armorPierce = int.MaxValue;
        damage.campType = CampType.independent;
        triggerMultiTimes = true;
    }

    /// <summary>
    /// This is left empty so the ground survives each explosion and stays active.
    /// </summary>
    protected override void DestroyAfterExplosion()
    {
    }
}
