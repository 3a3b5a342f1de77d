/*
 * Runs a six-shell mortar salvo from a turret. FireMortarAt blocks the turret's normal fire and
 * plays the opening animations. It then uses Invoke timers to start per-frame barrel aiming, to
 * launch six shells that alternate left and right, and to close the guns. While startKeepDir is
 * set, Update keeps the turret and both barrels pointed along relativeDir. InvokeLaunchMortar
 * counts shots in launchTimes, gives each shell a speed solved for a parabola, and pushes the tank
 * body back. InvokeCloseMortar restores the barrels and plays the animations back, and
 * InvokeMakeGunCanFire then lets the turret fire again.
 */
using UnityEngine;

public class AegisMortarController : SkillController
{
    float mortarStartDelay = 0.1f;
    float mortarInterval = 0.5f;
    public AegisTurret aegisShieldTurret;
    public Transform mortarGunLeft;
    public Transform mortarGunRight;
    public Transform mortarOrigionLeft;
    public Transform mortarOrigionRight;
    public FireFx leftMortarFireFX;
    public FireFx rightMortarFireFX;
    public AniController rotateTurretAni;
    public AniController closeGunAni;
    public AudioSource openCloseMortarAudio;

    public BaseTankShell mortar;
    public Damage mortarDamage;

    Vector3 relativePos;
    Vector3 relativeDir;
    bool startKeepDir = false;
    int launchTimes = 0;

    public override CampType ObjectCampType
    {
        get
        {
            return base.ObjectCampType;
        }

        set
        {
            base.ObjectCampType = value;
            // Keeps mortarDamage's camp in step with this object's camp, so every shell is
            // initialised with the same side as the launcher.
            mortarDamage.campType = value;
        }
    }

    private void Update()
    {
        if (startKeepDir)
        {
            MakeTurretToRightDir();
            MakeMortarGunToRightDir();
        }
    }

    public void FireMortarAt(Vector3 pos)
    {
        relativePos = pos - aegisShieldTurret.transform.position;
        relativeDir = relativePos;
        relativeDir.y = 0;
        // The aim is the flat direction to the target plus world up, scaled by 5, so it always
        // points 45 degrees upward. For example, a target 10 east and 3 up gives (1,0,0)+(0,1,0),
        // times 5, which is (5,5,0). A target straight above has a zero flat part, so the aim is
        // (0,5,0).
        relativeDir = (relativeDir.normalized + Vector3.up) * 5;
        aegisShieldTurret.canFire = false;
        rotateTurretAni.PlayForward();
        closeGunAni.PlayForward();
        openCloseMortarAudio.Play();
        MakeTurretToRightDir();
        // With d the longer animation length, aiming starts at d. Shells launch at d+0.1, d+0.6
        // and so on up to d+2.6. The seventh tick at d+3.1 stops the repeat, and the close step
        // runs at d+3.2, after the last shell.
        Invoke("InvokeStartKeepDir", Mathf.Max(rotateTurretAni.Length, closeGunAni.Length));
        InvokeRepeating("InvokeLaunchMortar", Mathf.Max(rotateTurretAni.Length, closeGunAni.Length) + mortarStartDelay, mortarInterval);
        Invoke("InvokeCloseMortar", Mathf.Max(rotateTurretAni.Length, closeGunAni.Length) + mortarStartDelay + 6 * mortarInterval + mortarStartDelay);
    }

    void InvokeStartKeepDir()
    {
        startKeepDir = true;
    }
    void MakeTurretToRightDir()
    {
        aegisShieldTurret.MakeTurretLookDir(relativeDir);
    }

    void MakeMortarGunToRightDir()
    {
        Vector3 forward;
        // When the aim points below the tank's own up axis, for example on a steep tilt, the
        // barrels follow the turret's forward instead.
        if (Vector3.Dot(relativeDir, transform.up) < 0)
        {
            forward = aegisShieldTurret.transform.forward;
        }
        else
        {
            forward = relativeDir;
        }
        Vector3 right = aegisShieldTurret.transform.right;
        // Builds an up vector perpendicular to forward from the turret's right axis, so
        // LookRotation gets a consistent roll; both barrels get the same rotation.
        Vector3 up = Vector3.Cross(forward, right).normalized;
        Quaternion rotation = Quaternion.LookRotation(forward, up);
        mortarGunLeft.rotation = rotation;
        mortarGunRight.rotation = rotation;

    }

    void InvokeLaunchMortar()
    {
        launchTimes++;
        // Ticks 1 to 6 fire, and odd ticks use the left barrel, so shots go 1 left, 2 right, 3
        // left, and so on. The seventh tick cancels the repeat and resets the counter, so the next
        // salvo starts again at one.
        if (launchTimes <= 6)
        {
            bool usingLeft = launchTimes % 2 == 1;
            Vector3 currentMortarOrigion;
            Vector3 currentMortarOrigionForward;
            Vector3 currentRelativePos;
            if (usingLeft)
            {
                currentMortarOrigion = mortarOrigionLeft.position;
                currentMortarOrigionForward = mortarOrigionLeft.forward;
                // The aimed point is the turret's current position plus the offset stored by
                // FireMortarAt, so it moves with the turret. Subtracting the muzzle position makes
                // the offset relative to the barrel mouth.
                currentRelativePos = aegisShieldTurret.transform.position + relativePos - currentMortarOrigion;
                leftMortarFireFX.OnFire();
            }
            else
            {
                currentMortarOrigion = mortarOrigionRight.position;
                currentMortarOrigionForward = mortarOrigionRight.forward;
                currentRelativePos = aegisShieldTurret.transform.position + relativePos - currentMortarOrigion;
                rightMortarFireFX.OnFire();
            }
            float sqrSpeed = TankWorldBase.GetSqrSpeedOfParabolaTrajectory(currentRelativePos, currentMortarOrigionForward, Physics.gravity.y);
            float bestV;
            // A negative squared speed means no launch speed along this barrel's forward reaches
            // the point, so the maximum of 30 is used. Otherwise the speed is clamped to 2..30;
            // for example, 400 gives 20 and 1600 gives 30.
            if (sqrSpeed < 0)
            {
                bestV = 30;
            }
            else
            {
                bestV = Mathf.Clamp(Mathf.Sqrt(sqrSpeed), 2, 30);
            }
            BaseTankShell bts
                = TankWorldBase.InstantiateAndSetRoot(mortar, usingLeft ? mortarOrigionLeft : mortarOrigionRight);
            bts.speed = bestV;
            bts.InitTankShellProperty(mortarDamage, ObjectCampType);
            FireRecoil(bts);
        }
        else
        {
            CancelInvoke("InvokeLaunchMortar");
            launchTimes = 0;
        }

    }

    void InvokeCloseMortar()
    {

        startKeepDir = false;
        // Once startKeepDir is false nothing aims the barrels any more, so their local rotation is
        // reset before the guns close.
        mortarGunLeft.localRotation = Quaternion.identity;
        mortarGunRight.localRotation = Quaternion.identity;
        rotateTurretAni.PlayBack();
        closeGunAni.PlayBack();
        openCloseMortarAudio.Play();
        // The turret stays unable to fire until both close animations have finished.
        Invoke("InvokeMakeGunCanFire", Mathf.Max(rotateTurretAni.Length, closeGunAni.Length));
    }

    void InvokeMakeGunCanFire()
    {
        aegisShieldTurret.canFire = true;
    }

    /// <summary>
    /// Recoil applies only when at least one of the tank body's colliders has a non-kinematic
    /// rigidbody. It is a velocity change of 6 opposite the turret's forward, applied at the centre
    /// of mass so it adds no spin, once per shell.
    /// </summary>
    protected virtual void FireRecoil(BaseTankShell tankShell)
    {
        BaseTankBody tankBody = aegisShieldTurret.TankBody;
        if (tankBody == null)
        {
            return;
        }
        bool haveRigidbodyCollider = false;
        foreach (Collider co in tankBody.colliders)
        {
            if (co != null && co.attachedRigidbody != null && !co.attachedRigidbody.isKinematic)
            {
                haveRigidbodyCollider = true;
                break;
            }
        }
        if (haveRigidbodyCollider)
        {
            tankBody.rigidBody.AddForceAtPosition(
            -aegisShieldTurret.transform.forward * 6,
            tankBody.rigidBody.worldCenterOfMass, ForceMode.VelocityChange);
        }
    }

    protected override void OnDead()
    {
        // Drops every pending timer of this component, so no further shells, close step or fire
        // re-enable will run. The animations freeze where they are.
        CancelInvoke();
        rotateTurretAni.Pause();
        closeGunAni.Pause();
        startKeepDir = false;
    }
}
