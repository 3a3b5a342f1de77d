/*
 * Tank body with two skills: the first takes control of a hostile tank through the turret's puppet
 * controller, and the second fires homing missiles. MoveTowards broadcasts each accepted move
 * through onPuppetTankMove, which controlled tanks and live missiles subscribe to. Start
 * subscribes to the end of puppet control, OnDead unsubscribes, and OnPuppetControlFinish shortens
 * the first skill's cooldown.
 */
using UnityEngine;

public class PuppetTank : SkillTankBody
{
    public delegate void OnPuppetTankMove(Vector2 moveDirection);
    public event OnPuppetTankMove onPuppetTankMove;

    public PuppetTankPuppetController puppetController;
    PuppetTankTurret puppetTankTurret;

    protected new void Start()
    {
        base.Start();
        GetPuppetTankTurret();
        if (puppetTankTurret != null && puppetTankTurret.puppetController != null)
        {
            puppetTankTurret.puppetController.onPuppetControlFinish += OnPuppetControlFinish;
        }
    }

    protected override void OnDead()
    {
        base.OnDead();
        if (puppetTankTurret != null && puppetTankTurret.puppetController != null)
        {
            puppetTankTurret.puppetController.onPuppetControlFinish -= OnPuppetControlFinish;
        }
    }

    public override void MoveTowards(Vector2 dir)
    {
        // Off the ground or when movement is blocked, the move is neither applied nor broadcast to
        // listeners.
        if (!OnGround ||!canMove)
        {
            return;
        }
        base.MoveTowards(dir);
        if (onPuppetTankMove != null)
        {
            onPuppetTankMove(dir);
        }
    }

    /// <summary>
    /// Casts and caches the turret on first use; the result is null when baseTurret is not a
    /// PuppetTankTurret.
    /// </summary>
    public PuppetTankTurret GetPuppetTankTurret()
    {
        if (puppetTankTurret == null && baseTurret != null)
        {
            puppetTankTurret = baseTurret as PuppetTankTurret;
        }
        return puppetTankTurret;
    }

    public override void ActivateFirstSkill(Vector2 touchPos)
    {
        if (!canUseFirstSkill)
        {
            return;
        }
        if (IfFirstSkillInCD())
        {
            return;
        }
        RaycastHit hit = TankWorldBase.GetWorldHitByScreenPoint(touchPos);
        Rigidbody rb = hit.rigidbody;
        // When the screen ray hits no rigidbody, cachedRigidbody is tried instead.
        if (rb == null)
        {
            rb = cachedRigidbody;
        }
        if (rb != null)
        {
            BaseTankBody tank = rb.GetComponent<BaseTankBody>();
            if (tank != null && IsHostile(tank))
            {
                PuppetTankTurret ptt = baseTurret as PuppetTankTurret;
                if (ptt != null)
                {
                    // Control lasts as long as the first skill's full cooldown, and the cooldown
                    // starts only when a hostile tank was chosen, so a miss costs nothing.
                    ptt.StartPuppetControl(tank, firstSkillTimeCD.totalCDTime.Value);
                }
                StartFirstSkillCD();
            }
        }
    }

    public override void ActivateSecondSkill(Vector2 touchPos)
    {
        if (!canUseSecondSkill)
        {
            return;
        }
        if (IFSecondSkillInCD())
        {
            return;
        }
        PuppetTankTurret ptt = baseTurret as PuppetTankTurret;
        if (ptt != null)
        {
            ptt.LaunchPuppetMissile(touchPos);
        }
        // The second skill's cooldown starts even when the turret is not a PuppetTankTurret.
        StartSecondSkillCD();
    }

    void OnPuppetControlFinish()
    {
        // When control ends, the remaining first-skill cooldown is capped at 1 second; for
        // example, 7 becomes 1 while 0.5 stays 0.5.
        if (firstSkillTimeCD.CDTime > 1)
        {
            firstSkillTimeCD.CDTime = 1;
        }
    }
}
