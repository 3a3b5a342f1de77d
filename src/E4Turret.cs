/*
 * Laser turret: Fire spawns a LaserTankShell parented to tankShellOrigin that lasts laserDuration
 * seconds, and OnDead destroys that beam's object if it still exists.
 */
using UnityEngine;

public class E4Turret : ViewFieldTurret
{
    private LaserTankShell tankShell;
    public float laserDuration = 5f;

    public override bool Fire()
    {
        if (tankShellTimeCD.isCDing || !canFire)
        {
            return false;
        }
        tankShellTimeCD.StartCoolDown();
        tankShell =
            Instantiate(tankShellPrefab, tankShellOrigin.position, tankShellOrigin.rotation) as LaserTankShell;
        tankShell.InitLaserProperty(tankShellDamage, ObjectCampType, tankShellOrigin, laserDuration);
        FireRecoil(tankShell);
        if (fireFX != null)
        {
            fireFX.OnFire();
        }
        return true;
    }

    void OnDead()
    {
        if (tankShell != null)
        {
            Destroy(tankShell.gameObject);
        }
    }
}
