/*
 * Twin-barrelled turret in which the second barrel copies the first barrel's rotation whenever the
 * gun aims. Every successful Fire schedules SecondFire 0.4 seconds later, which spawns another
 * shell at secondTankShellOrigin with the same damage and camp and applies recoil.
 */
using UnityEngine;

public class E2Turret : ViewFieldTurret
{
    public Transform secondGunRoot;
    public Transform secondTankShellOrigin;

    public FireFx secondFireFx;

    public override void MakeGunLookAt(Vector3 targetPoint)
    {
        base.MakeGunLookAt(targetPoint);
        secondGunRoot.rotation = gunRoot.rotation;
    }

    public override bool Fire()
    {
        bool fired = base.Fire();
        if (fired)
        {
            Invoke("SecondFire",0.4f);
        }
        return fired;
    }

    void SecondFire()
    {
        BaseTankShell shell =
            Instantiate(tankShellPrefab, secondTankShellOrigin.position, secondTankShellOrigin.rotation) as BaseTankShell;
        shell.InitTankShellProperty(tankShellDamage, ObjectCampType);
        if (secondFireFx != null)
        { 
            secondFireFx.OnFire();
        }
        FireRecoil(shell);
    }
}
