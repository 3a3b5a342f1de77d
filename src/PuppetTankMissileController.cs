/*
 * Fires a pair of homing missiles. StartLaunchPuppetMissile spawns one at each origin, opens the
 * box and turns the turret toward the target. When the box animation ends, both missiles are
 * initialised toward the cached target, and the box closes at a fixed 1.5 s. OnDead cancels both
 * timers and freezes the box.
 */
using UnityEngine;

public class PuppetTankMissileController : SkillController
{
    public PuppetTank puppetTank;
    public PuppetTankTurret puppetTankTurret;

    //这个对象的位置会影响子弹的生成位置
    public Transform leftMissileOrigin;
    public Transform rightMissileOrigin;
    public PuppetMissile puppetMissile;

    public AniController missileBoxAnimation;

    public Damage missileDamage;

    PuppetMissile leftMissile;
    PuppetMissile rightMissile;
    Vector3 cacheTargetPos;

    public void StartLaunchPuppetMissile(Vector3 targetPos)
    {
        // Both missiles exist from the start but stay parented and inert until LaunchPuppetMissile
        // detaches and launches them.
        leftMissile = TankWorldBase.InstantiateAndSetRoot(puppetMissile, leftMissileOrigin);
        rightMissile = TankWorldBase.InstantiateAndSetRoot(puppetMissile, rightMissileOrigin);

        missileBoxAnimation.PlayForward();
        audioSource.Play();

        puppetTankTurret.MakeTurretLookDir(targetPos - puppetTankTurret.transform.position);
        cacheTargetPos = targetPos;
        Invoke("LaunchPuppetMissile", missileBoxAnimation.Length);
        // The close time is fixed, independent of the box animation's length.
        Invoke("CloseMissileBox", 1.5f);
    }

    void LaunchPuppetMissile()
    {
        leftMissile.InitPuppetMissleProperty(missileDamage, campType, cacheTargetPos, puppetTank);
        rightMissile.InitPuppetMissleProperty(missileDamage, campType, cacheTargetPos, puppetTank);
    }

    void CloseMissileBox()
    {
        missileBoxAnimation.PlayBack();
        audioSource.Play();
    }

    protected override void OnDead()
    {
        CancelInvoke();
        if (missileBoxAnimation.IsPlaying)
        {
            missileBoxAnimation.Pause();
        }
    }
}
