/*
 * Moves a control rig from the puppet tank's turret onto an enemy tank and holds it there.
 * StartPuppetControl detaches the rig, animates it onto the target's turret and schedules the
 * ropes, ControlTarget and FinishControlTarget. ControlTarget adds a steering debuff, a speed
 * debuff and a shell-cooldown debuff, and Update then makes the rig follow the target each frame.
 * If the target is lost, OnLostPuppet ends control early. FinishControlTarget removes the debuffs
 * and animates the rig back, and PutBackOnTurret reparents it and raises onPuppetControlFinish.
 */
using UnityEngine;

public class PuppetTankPuppetController : SkillController
{
    public delegate void OnPuppetControlFinish();
    public event OnPuppetControlFinish onPuppetControlFinish;

    public PuppetTank puppetTankbody;

    public AniController aniController;
    public Transform controlCenter;
    public PuppetRope[] puppetRopes;

    //两个额外的动作，控制武器跟着一起移动
    public GoToPosition goToPosition;
    public GoToRotationHorizontal goToRotation;

    [HideInInspector]
    public bool onTurret = true;
    /// <summary>
    /// Stored only on the first call, so later detachments keep the original turret parent.
    /// </summary>
    Transform cacheParent;
    bool startPuppetControl = false;

    PuppetTargetDebuff puppetTargetDebuff;
    SpeedDebuff speedDebuff;
    TankShellCDDebuff tankShellCDDebuff;
    float debuffDuration;

    BaseTankBody puppetTarget;

    private void Update()
    {
        if (startPuppetControl)
        {
            // A destroyed debuff compares equal to null in Unity, so removing the debuff elsewhere
            // ends control here.
            if (puppetTargetDebuff == null)
            {
                OnLostPuppet();
                return;
            }
            transform.position = puppetTargetDebuff.puppetTargetTurret.transform.position;
            Vector3 flatTargetForward = puppetTarget.transform.forward;
            flatTargetForward.y = 0;
            // The rig takes only the target's yaw, with its forward flattened to the ground plane.
            transform.forward = flatTargetForward;
        }
    }

    public void StartPuppetControl(BaseTankBody puppet, float maxBuftime)
    {
        puppetTarget = puppet;
        if (cacheParent == null)
        {
            cacheParent = transform.parent;
        }
        transform.parent = null;
        onTurret = false;
        //动画播完后再开启控制
        aniController.PlayForward();
        goToPosition.GoTo(puppet.baseTurret.transform, aniController.Length);
        goToRotation.SetHorizontalMode(true);
        goToRotation.RotateTo(puppet.transform, aniController.Length);
        // For example, with maxBuftime 10, an animation length of 1 and a rope length of 0.5, the
        // ropes start at 0.5, control at 1 and the finish at 8. The debuffs last 10-1-1-1, which
        // is 7, matching the span from 1 to 8.
        Invoke("ControlTarget", aniController.Length);
        Invoke("ShowPuppetRope", aniController.Length - puppetRopes[0].puppetRopeAni.Length);
        Invoke("FinishControlTarget", maxBuftime - 1 - aniController.Length);
        debuffDuration = maxBuftime - 1 - aniController.Length - aniController.Length;
    }

    public void ShowPuppetControl()
    {
        if (cacheParent == null)
        {
            cacheParent = transform.parent;
        }
        transform.parent = null;
        aniController.PlayForward();
        goToPosition.GoTo(transform.position, aniController.Length);
        Invoke("ShowPuppetRope", aniController.Length - puppetRopes[0].puppetRopeAni.Length);
        // The demo returns the rig so that its back animation ends 5 s after the start.
        Invoke("FinishShowPuppetControl", 5 - aniController.Length);
    }

    void FinishShowPuppetControl()
    {
        aniController.PlayBack();
        foreach (PuppetRope pr in puppetRopes)
        {
            pr.ShowRope(false);
        }
        goToPosition.GoTo(puppetTankbody.baseTurret.transform, aniController.Length);
        goToRotation.SetHorizontalMode(false);
        goToRotation.RotateTo(cacheParent, aniController.Length);
        Invoke("PutBackOnTurret", aniController.Length);
    }


    void ControlTarget()
    {
        if (puppetTarget == null)
        {
            OnLostPuppet();
            return;
        }
        puppetTargetDebuff = PuppetTargetDebuff.AddDebuffTo(puppetTarget);
        // Null here means the target already carries a control debuff, so this control is
        // abandoned.
        if (puppetTargetDebuff == null)
        {
            OnLostPuppet();
            return;
        }
        puppetTargetDebuff.InitWithProperty(puppetTarget, puppetTankbody);

        speedDebuff = SpeedDebuff.AddDebuffTo(puppetTarget);
        speedDebuff.debuffType = TemporaryDebuff.TemporaryDebuffType.constantValue;
        // The target is forced to the puppet tank's original speed, and below to the puppet
        // turret's full shell cooldown, for the debuff duration.
        speedDebuff.InitWithProperty(debuffDuration, puppetTankbody.speed.originValue);

        tankShellCDDebuff = TankShellCDDebuff.AddDebuffTo(puppetTarget);
        tankShellCDDebuff.debuffType = TemporaryDebuff.TemporaryDebuffType.constantValue;
        tankShellCDDebuff.InitWithProperty(debuffDuration, puppetTankbody.baseTurret.tankShellTimeCD.totalCDTime.Value);

        startPuppetControl = true;
    }

    void FinishControlTarget()
    {
        startPuppetControl = false;
        aniController.PlayBack();
        foreach (PuppetRope pr in puppetRopes)
        {
            pr.ShowRope(false);
        }
        // Each debuff may be missing when control ends before ControlTarget ran or when it failed.
        if (puppetTargetDebuff != null)
        {
            puppetTargetDebuff.RemoveDebuff();
        }
        if (speedDebuff != null)
        {
            speedDebuff.RemoveDebuff();
        }
        if (tankShellCDDebuff != null)
        {
            tankShellCDDebuff.RemoveDebuff();
        }
        goToPosition.GoTo(puppetTankbody.baseTurret.transform, aniController.Length);
        goToRotation.SetHorizontalMode(false);
        goToRotation.RotateTo(cacheParent, aniController.Length);
        Invoke("PutBackOnTurret", aniController.Length);
    }

    void PutBackOnTurret()
    {
        transform.parent = cacheParent;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        onTurret = true;
        if (onPuppetControlFinish != null)
        {
            onPuppetControlFinish();
        }
    }

    void ShowPuppetRope()
    {
        foreach (PuppetRope pr in puppetRopes)
        {
            pr.ShowRope(true);
        }
    }

    protected override void OnDead()
    {
        // Clears pending timers, releases the target at once and destroys the rig, so the rig
        // never returns to the turret.
        CancelInvoke();

        FinishControlTarget();
        Destroy(gameObject);
    }


    protected void OnLostPuppet()
    {
        // Cancels the pending start, rope and finish timers before finishing, so
        // FinishControlTarget does not run twice.
        CancelInvoke();
        FinishControlTarget();
    }
}
