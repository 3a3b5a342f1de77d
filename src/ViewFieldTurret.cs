/*
 * Turret with a limited field of view and an aiming state machine. While enableAutoControl is set,
 * Update follows turretState: LockTarget aims at the target's centre, LockPoint aims at lockPoint,
 * AutoRotate turns to a random direction after each random interval, and None sets
 * keepOrientation. SetLockTarget, SetLockPoint and SetAutoRotate switch state and cancel any
 * pending timed return to AutoRotate, which LockPointForSeconds schedules. IfTargetInViewField
 * applies the range and angle limits, and FindTargetInViewField uses them to choose the nearest
 * visible enemy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ViewFieldTurret : BaseTurret
{
    public enum TurretState
    {
        None,
        LockTarget,
        LockPoint,
        AutoRotate
    }

    /// <summary>
    /// Half-angle from the gun's forward axis, so 80 allows targets up to 80 degrees to either
    /// side.
    /// </summary>
    [Range(0,90)]
    public float viewHorizontalDeg = 80f;
    [Range(0,90)]
    public float viewVerticalDeg = 40f;
    public float viewFieldDistance = 20f;

    public bool noLimitedViewField;
    
    public bool keepLookFront;

    [HideInInspector]
    public bool enableAutoControl;

    [HideInInspector]
    public TurretState turretState = TurretState.AutoRotate;

    [HideInInspector] public TankWorldLifeObject lockTarget;
    [HideInInspector]
    public Vector3 lockPoint;
    

    public RangeFloat RandomRotateTimeInterval = new RangeFloat(5f);

    private float lastRandomRotateTime;
    private Vector2 currentRotateVec;

    private float sqrViewFieldDistance;

    /// <summary>
    /// A starting value of 2, above any cosine, marks the value as not yet computed. It is computed
    /// once on first use, so later changes to the degree fields are not picked up.
    /// </summary>
    private float cosViewHorizontalDeg = 2f;
    private float cosViewVerticalDeg = 2f;

    private float SqrViewFieldDistance
    {
        get
        {
            // Cached on first use; with viewFieldDistance 20 this is 400.
            if (sqrViewFieldDistance < 0.01f)
                sqrViewFieldDistance = viewFieldDistance*viewFieldDistance;
            return sqrViewFieldDistance;
        }
    }

    private float CosViewHorizontalDeg
    {
        get
        {
            if (cosViewHorizontalDeg > 1f)
            {
                cosViewHorizontalDeg = Mathf.Cos(viewHorizontalDeg*Mathf.Deg2Rad);
            }
            return cosViewHorizontalDeg;
        }
    }

    private float CosViewVerticalDeg
    {
        get
        {
            if (cosViewVerticalDeg > 1f)
            {
                cosViewVerticalDeg = Mathf.Cos(viewVerticalDeg*Mathf.Deg2Rad);
            }
            return cosViewVerticalDeg;
        }
    }

    private bool firstTimeAutoRotate = true;

    protected override void Update()
    {
        base.Update();
        if (!enableAutoControl)
        {
            return;
        }
        // While locked on a live target, lockPoint tracks its centre, so it keeps the last known
        // position if the target is lost or the state later changes to LockPoint.
        if (turretState == TurretState.LockTarget 
            && lockTarget != null
            )
        {
            lockPoint = lockTarget.Center;
        }
        switch (turretState)
        {
            case TurretState.LockTarget:
                if (lockTarget != null)
                {
                    LockTarget(lockTarget);
                }
                break;
            case TurretState.LockPoint:
                LockPoint(lockPoint);
                break;
            case TurretState.AutoRotate:
                AutoRotate();
                break;
            default:
                // Any other state, such as None, holds the current orientation.
                keepOrientation = true;
                break;
        }
    }

    public void SetLockTarget(TankWorldLifeObject t)
    {
        lockTarget = t;
        turretState = TurretState.LockTarget;
        CancelInvoke("SetAutoRotate");
    }

    public void SetLockPoint(Vector3 p)
    {
        lockPoint = p;
        turretState = TurretState.LockPoint;
        CancelInvoke("SetAutoRotate");
    }

    public void SetAutoRotate()
    {
        turretState = TurretState.AutoRotate;
        CancelInvoke("SetAutoRotate");
    }

    /// <summary>
    /// Locks onto p now and returns to AutoRotate after s seconds, unless another Set call cancels
    /// that return first.
    /// </summary>
    public void LockPointForSeconds(Vector3 p, float s)
    {
        SetLockPoint(p);
        Invoke("SetAutoRotate", s);
    }

    public bool IfTargetInViewField(TankWorldLifeObject t)
    {
        if (t == null)
        {
            return false;
        }

        Vector3 tP = t.Center;

        if (noLimitedViewField)
            return true;
        Vector3 localEnemyPosition = transform.InverseTransformPoint(tP);
        localEnemyPosition -= gunRoot.localPosition;
        if (localEnemyPosition.sqrMagnitude > SqrViewFieldDistance)
            return false;    // 视线距离不在视线范围内
        if (localEnemyPosition.z < 0f)
            return false;   // 目标在身后
        Vector3 localHorizonEnemyPosition = localEnemyPosition;
        localHorizonEnemyPosition.y = 0;
        localHorizonEnemyPosition.Normalize();
        // Worked example with 80 degrees (cos ≈ 0.17): a target at local (10, 0, 10) gives a
        // horizontal dot of 0.71, which is 45 degrees off forward, so it passes.
        if (Vector3.Dot(localHorizonEnemyPosition, Vector3.forward) < CosViewHorizontalDeg)
            return false;    // 目标水平方向不在视线范围内
        // This dot is the cosine of the target's elevation; with 40 degrees (cos ≈ 0.77), a target
        // at local (0, 5, 5) gives 0.71 and is rejected.
        if (Vector3.Dot(localHorizonEnemyPosition, localEnemyPosition.normalized) < CosViewVerticalDeg)
            return false;    // 目标垂直方向不在视线范围内
        return true;
    }

    public TankWorldLifeObject FindTargetInViewField()
    {
        List<TankWorldLifeObject> enemys = TankWorldLifeObject.GetEnemyListOf(ObjectCampType);

        TankWorldLifeObject candidate = null;
        float minDis = float.PositiveInfinity;
        Vector3 origin = TankBody != null ? TankBody.transform.position : transform.position;
        foreach (TankWorldLifeObject enemy in enemys)
        {
            // An unlimited view skips both checks; otherwise the target must be in the view field
            // and pass CanSeeTarget.
            if (noLimitedViewField || IfTargetInViewField(enemy) && CanSeeTarget(enemy))
            {
                float sDis = Vector3.SqrMagnitude(origin - enemy.Center);
                // Using a strict comparison keeps the first of several equal distances, and
                // enemies within 0.1 squared distance of the origin are skipped; the method
                // returns null when no enemy qualifies.
                if (sDis < minDis && sDis > 0.1f)
                {
                    minDis = sDis;
                    candidate = enemy;
                }
            }
        }
        return candidate;
    }

    public override bool CanSeeTarget(TankWorldLifeObject t)
    {
        if (noLimitedViewField)
            return true;
        return base.CanSeeTarget(t);
    }

    public void LookBackOnGetDamage(Vector3 dir)
    {
        MakeTurretLookDir(dir);
        // Resetting the timer gives the turret a full interval facing the attacker before
        // AutoRotate picks a random direction.
        lastRandomRotateTime = Time.time;
    }

    private void LockTarget(TankWorldLifeObject t)
    {
        MakeGunLookAt(t.Center);
    }

    private void LockPoint(Vector3 p)
    {
        MakeGunLookAt(p);
    }

    private void AutoRotate()
    {
        if (firstTimeAutoRotate)
        {
            // Starting the timer on first entry makes the first random turn wait a full interval.
            lastRandomRotateTime = Time.time;
            firstTimeAutoRotate = false;
        }
        if (Time.time - lastRandomRotateTime > RandomRotateTimeInterval.FloatValue)
        {
            lastRandomRotateTime = Time.time;
            currentRotateVec = GetRandomVector2();
            if (keepLookFront && TankBody != null)
            {
                // keepLookFront forces a positive forward component, then maps x onto the body's
                // forward and y onto its negative right, so the random direction always lies in
                // the body's front half.
                currentRotateVec.x = Mathf.Abs(currentRotateVec.x);
                Vector3 randomDir = currentRotateVec.x *TankBody.transform.forward -
                                    currentRotateVec.y*TankBody.transform.right;
                currentRotateVec =
                    TankWorldBase.Vector3ToVector2(randomDir);
            }
            if (
                currentRotateVec.Equals(Vector2.zero)
                )
            {
                return;
            }
            MakeTurretLookDir(Vector2ToVector3(currentRotateVec));
        }
    }
}
