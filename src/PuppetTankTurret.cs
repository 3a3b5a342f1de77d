/*
 * Puppet tank turret that, after each shot the base turret accepts, raises onPuppetTankFire with
 * the offset from the turret to the target point. A controlled tank uses that event to copy the
 * shot. It also passes the two skill calls to the puppet and missile controllers.
 */
using UnityEngine;

public class PuppetTankTurret : BaseTurret
{
    public delegate void OnPuppetTankFire(Vector3 fireDirection);
    public event OnPuppetTankFire onPuppetTankFire;

    public PuppetTankPuppetController puppetController;
    public PuppetTankMissileController missileController;

    public override bool FireAt(Vector3 targetPoint)
    {
        if (base.FireAt(targetPoint))
        {
            // The raw offset is sent, not a unit direction, and listeners add it to their own
            // turret position.
            Vector3 dir = targetPoint - transform.position;
            if (onPuppetTankFire != null)
            {
                onPuppetTankFire(dir);
            }
            return true;
        }
        return false;
    }
    public void StartPuppetControl(BaseTankBody puppet, float maxBufTime)
    {
        puppetController.StartPuppetControl(puppet, maxBufTime);
    }

    public void LaunchPuppetMissile(Vector2 mp)
    {
        // Turns the touch point into a world target position for the missiles.
        Vector3 hitPoint = GetBestFirePosition(mp);
        missileController.StartLaunchPuppetMissile(hitPoint);
    }

    void OnDead()
    {
        // Only a rig that is away on a target gets OnDead sent directly, and it needs no receiver.
        if (!puppetController.onTurret)
        {
            puppetController.SendMessage("OnDead", SendMessageOptions.DontRequireReceiver);
        }
    }
}
