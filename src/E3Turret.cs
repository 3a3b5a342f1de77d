/*
 * Missile-silo turret. FireAt checks that the turret is upright, that the cooldown has finished
 * and that canFire is set; it then aims the whole turret, spawns a sleeping E3Missile at
 * tankShellOrigin and opens the silo animation. FireMissle launches the missile toward targetP
 * once the animation length has passed, and CloseFireSilo plays the animation back two seconds
 * later. e3missile and targetP carry the shot between these scheduled calls.
 */
using UnityEngine;

public class E3Turret : ViewFieldTurret
{
    private Vector3 targetP;
    private AniController aniController;

    private E3Missile e3missile;

    protected override void Start()
    {
        base.Start();
        aniController = new AniController();
        aniController.ani = gunRoot.GetComponent<Animation>(); 
    }

    public override void MakeGunLookAt(Vector3 targetPoint)
    {
        Vector3 dir = targetPoint - transform.position;
        MakeTurretLookDir(dir);
    }

    public override bool Fire()
    {
        if (lockTarget == null)
        {
            return false;
        }
        return FireAt(lockTarget.Center);
    }

    public override bool FireAt(Vector3 target)
    {
        // Refuses to fire when the turret's up axis tilts more than about 25 degrees from world
        // up, which is where the dot product drops below 0.9.
        if (Vector3.Dot(transform.up, Vector3.up) < 0.9f)
        {
            return false;
        }
        if (tankShellTimeCD.isCDing || !canFire)
        {
            return false;
        }
        tankShellTimeCD.StartCoolDown();
        MakeGunLookAt(target);

        e3missile = TankWorldBase.InstantiateAndSetRoot<BaseTankShell>(tankShellPrefab, tankShellOrigin) as E3Missile;
        e3missile.GetComponent<Rigidbody>().Sleep();
        aniController.PlayForward();
        targetP = target;
        Invoke("FireMissle", aniController.Length);
        return true;
    }

    void FireMissle()
    {
        e3missile.InitMissileProperty(tankShellDamage, ObjectCampType, targetP);
        Invoke("CloseFireSilo",2f);
    }

    void CloseFireSilo()
    {
        aniController.PlayBack();
    }
}
