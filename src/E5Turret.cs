/*
 * Mortar-style turret that lobs shells on a parabola. MakeGunLookAt caches the target and raises
 * the barrel. Fire then derives the launch speed that carries a shell, under the prefab's
 * SimulationGravity, to the last cached point.
 */
using UnityEngine;

public class E5Turret : ViewFieldTurret
{
    // 炸弹最低速度
    float minSpeed = 0.1f;
    // 炸弹最高速度
    float maxSpeed = 500f;

    private Vector3 cacheTargetPos;
    public override void MakeGunLookAt(Vector3 targetPoint)
    {
        cacheTargetPos = targetPoint;
        Vector3 origin = transform.position;
        Vector3 tPos = cacheTargetPos;
        tPos.y = origin.y;
        // Lifting the aim point by its horizontal distance gives a 45 degree elevation; for
        // example, a target 10 units away is aimed at a point 10 units up.
        tPos.y += Vector3.Distance(origin, tPos);
        base.MakeGunLookAt(tPos);
    }

    public override bool Fire()
    {
        if (tankShellTimeCD.isCDing || !canFire)
        {
            return false;
        }
        tankShellTimeCD.StartCoolDown();

        float gravity = tankShellPrefab.GetComponent<SimulationGravity>().gravity;
        float sqrSpeed = TankWorldBase.GetSqrSpeedOfParabolaTrajectory(cacheTargetPos - tankShellOrigin.position,
            tankShellOrigin.forward, gravity);
        // A non-positive squared speed falls back to maxSpeed; otherwise the speed is clamped to
        // the range 0.1 to 500.
        float speed = sqrSpeed > 0
            ? Mathf.Clamp(Mathf.Sqrt(sqrSpeed),minSpeed,maxSpeed)
            : maxSpeed;

        BaseTankShell shell = TankWorldBase.InstantiateAndSetRoot<BaseTankShell>(tankShellPrefab, tankShellOrigin);
        shell.speed = speed;
        shell.InitTankShellProperty(tankShellDamage, ObjectCampType);
        FireRecoil(shell);
        if (fireFX != null)
        {
            fireFX.OnFire();
        }
        return true;
    }
}
