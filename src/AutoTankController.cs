/*
 * Drives a tank by AI. Each LateUpdate it either searches the turret's view field for a target or,
 * while locked, keeps checking that target and schedules a shot. A shot is prepared by stopping
 * the body for a random 0.8 to 1.6 s and firing through a delayed Invoke when the stop ends, and
 * losing the target cancels the pending shot.
 */
using UnityEngine;

public class AutoTankController : BaseTankController
{
    enum State
    {
        NoTarget,
        LockTarget,
    }

    State state = State.NoTarget;

    public ViewFieldTurret viewFieldTurret;
    AutoTankBody autoTankBody;
    bool gettingReadyForFire = false;

    void Start()
    {
        autoTankBody = baseTankBody as AutoTankBody;
        if (autoTankBody != null)
        {
            autoTankBody.EnableAutoControl = true;
        }
        if (viewFieldTurret != null)
        {
            viewFieldTurret.enableAutoControl = true;
        }
    }

    void LateUpdate()
    {
        if (state == State.NoTarget)
        {
            TankWorldLifeObject targetObject = viewFieldTurret.FindTargetInViewField();
            if (targetObject != null)
            {
                viewFieldTurret.SetLockTarget(targetObject);
                state = State.LockTarget;
            }
        }
        else if (state == State.LockTarget)
        {
            // The lock holds only while the target exists, is hostile, is visible and stays in the
            // view field; the shot also waits for the shell cooldown to finish.
            if (viewFieldTurret.lockTarget != null && viewFieldTurret.IsHostile(viewFieldTurret.lockTarget)
                && viewFieldTurret.CanSeeTarget(viewFieldTurret.lockTarget) && viewFieldTurret.IfTargetInViewField(viewFieldTurret.lockTarget))
            {
                if (!viewFieldTurret.tankShellTimeCD.isCDing)
                {
                    GetReadyToFire();
                }
            }
            else
            {
                state = State.NoTarget;
                CancelInvoke("InvokeFire");
                gettingReadyForFire = false;
                // After losing a target, the turret keeps aiming at the last lock point for 2 s.
                viewFieldTurret.LockPointForSeconds(viewFieldTurret.lockPoint, 2);
            }
        }
    }

    /// <summary>
    /// autoTankBody is not yet assigned on the first OnEnable, because Start runs after it, so
    /// Start covers the first enable and this method covers later re-enables.
    /// </summary>
    void OnEnable()
    {
        if (autoTankBody != null)
        {
            autoTankBody.EnableAutoControl = true;
        }
        if (viewFieldTurret != null)
        {
            viewFieldTurret.enableAutoControl = true;
        }
    }

    void OnDisable()
    {
        if (autoTankBody != null)
        {
            autoTankBody.EnableAutoControl = false;
        }
        if (viewFieldTurret != null)
        {
            viewFieldTurret.enableAutoControl = false;
        }
        gettingReadyForFire = false;
        CancelInvoke();
    }

    void GetReadyToFire()
    {
        // The flag keeps later frames from stacking stops and shots while one is pending.
        if (gettingReadyForFire)
        {
            return;
        }
        float stopTime = Random.Range(0.8f, 1.6f);
        autoTankBody.StopForSeconds(stopTime);
        Invoke("InvokeFire", stopTime);
        gettingReadyForFire = true;
    }

    void InvokeFire()
    {
        viewFieldTurret.Fire();
        gettingReadyForFire = false;
    }
}
