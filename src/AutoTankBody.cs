/*
 * Drives an AI tank body that wanders by itself and turns its turret toward incoming damage. While
 * auto control is on and no stop cooldown is running, Update calls AutoMove. AutoMove picks a new
 * random heading after each interval and, when keepInRegion is set, bends that heading back toward
 * a rectangle around origionPos. ImplementDamage applies the base damage first and then, if the
 * tank survives, steers its ViewFieldTurret. StopForSeconds pauses wandering by running the
 * stopMoveTime cooldown.
 */
using System;
using UnityEngine;

public class AutoTankBody : BaseTankBody
{
    public RangeFloat randomMoveTimeInterval;
    /// <summary>
    /// Half-extents of the wander rectangle: x is measured along world x and y along world z.
    /// </summary>
    public Vector2 inRegion = new Vector2(2, 2);
    public bool ifResetPosition = true;
    public bool keepInRegion;

    private bool lookBackWhileGetDamage = true;

    private bool enableAutoControl;

    /// <summary>
    /// Setting this also sets lookBackWhileGetDamage, so switching auto control off also stops the
    /// turret from turning toward damage.
    /// </summary>
    public bool EnableAutoControl
    {
        get { return enableAutoControl; }
        set
        {
            enableAutoControl = value;
            lookBackWhileGetDamage = value;
        }
    }

    private Vector3 origionPos;

    private TimeCD stopMoveTime;
    private float lastRandomMoveTime;
    private Vector2 currentMoveVec;


    protected void Start()
    {
        base.Start();
        origionPos = transform.position;
        // AutoMove reads the interval built here from 1.5, which replaces any value assigned to
        // the field before Start.
        randomMoveTimeInterval = new RangeFloat(1.5f);
        stopMoveTime = new TimeCD();
        currentMoveVec = default(Vector2);
    }

    protected virtual void Update()
    {
        if (EnableAutoControl && !stopMoveTime.isCDing)
        {
            AutoMove();
        }
    }

    public void StopForSeconds(float s)
    {
        stopMoveTime.totalCDTime.originValue = s;
        stopMoveTime.StartCoolDown();
    }

    public override int ImplementDamage(Damage damage)
    {
        int damageDealt = base.ImplementDamage(damage);
        if (Health > 0)
        {
            ViewFieldTurret vt = baseTurret as ViewFieldTurret;
            // A locked turret keeps its lock, and any other state is switched to AutoRotate so the
            // look-back below can run.
            if (vt.turretState != ViewFieldTurret.TurretState.LockTarget)
            {
                vt.turretState = ViewFieldTurret.TurretState.AutoRotate;
            }
            if (
                lookBackWhileGetDamage && vt.turretState == ViewFieldTurret.TurretState.AutoRotate)
            {
                Vector3 dir = -damage.direction;
                if (dir != Vector3.zero)
                {
                    vt.LookBackOnGetDamage(dir);
                }
            }
        }
        return damageDealt;
    }

    public void ResetPosition()
    {
        if (ifResetPosition)
        {
            origionPos = transform.position;
            // Recentres the wander rectangle on the current position and shrinks it to
            // half-extents of 0.5.
            inRegion = new Vector2(0.5f, 0.5f);
        }
    }

    private void AutoMove()
    {
        if (Time.time - lastRandomMoveTime > randomMoveTimeInterval.FloatValue)
        {
            randomMoveTimeInterval.UpdateValue();
            lastRandomMoveTime = Time.time;
            currentMoveVec = GetRandomVector2();
        }
        if (keepInRegion)
        {
            // Example: with origin x 0, inRegion.x 2 and position x 2.3, the position exceeds 2,
            // so the x component is forced negative and the tank heads back; inside the bounds the
            // random sign is kept.
            if (transform.position.x > origionPos.x + inRegion.x)
            {
                currentMoveVec.x = -Mathf.Abs(currentMoveVec.x);
            }
            else if (transform.position.x < (origionPos.x - inRegion.x))
            {
                currentMoveVec.x = Mathf.Abs(currentMoveVec.x);
            }
            if (transform.position.z > (origionPos.z + inRegion.y))
            {
                currentMoveVec.y = -Mathf.Abs(currentMoveVec.y);
            }
            else if (transform.position.z < (origionPos.z - inRegion.y))
            {
                currentMoveVec.y = Mathf.Abs(currentMoveVec.y);
            }
        }
        // A zero heading means the tank does not move this frame.
        if (
            currentMoveVec.Equals(Vector2.zero)
            )
        {
            return;
        }
        MoveTowards(currentMoveVec);
    }
}
