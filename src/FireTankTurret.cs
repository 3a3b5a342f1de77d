/*
 * Fire tank turret that adds recoil while airborne and forwards the flame command to its fire
 * system.
 */
using UnityEngine;

public class FireTankTurret : BaseTurret
{
    public FireTankFireSystemController fireSystemController;

    protected override void FireRecoil(BaseTankShell tankShell)
    {
        if (TankBody != null && !TankBody.OnGround)
        {
            float v = tankShell.rigidBody.velocity.magnitude;
            float mass = tankShell.rigidBody.mass;
            // Pushes the turret back only off the ground, with force equal to shell momentum over
            // smoothDeltaTime, times 2. For example, speed 20, mass 1 and 0.02 s give 2000.
            float force = v * mass / Time.smoothDeltaTime*2;
            turretCollider.attachedRigidbody.AddForce(-transform.forward * force);
        }
    }

    public void ActivateFlameSystem()
    {
        fireSystemController.OpenFireSystem();
    }
}
