/*
 * Flies a missile along a fixed path built from time windows: it accelerates straight up, climbs
 * at constant speed, bends through a quarter circle of radius r into level flight, cruises at
 * targetH, bends down through another quarter circle above the target, then falls straight down.
 * InitMotion computes the window ends t0 to t4 once at launch. Update then places the rigidbody
 * each frame with MovePosition and MoveRotation, based on the time since startTime. targetPos must
 * be set through InitMissileProperty before InitTankShellProperty runs InitMotion.
 */
using UnityEngine;

/// 飞行路径
/// -----------
/// * → + → ┐
///           ↓
///        →  * → ┘
/// 0 Start
/// 1 FollowParabolicPath
/// 2 ToTopPoint
/// 3 ToTargetPoint
/// 4 TurnDown
/// 5 Finished(DirectMotion)

public class E3Missile : BaseTankShell
{
    /// <summary>
    /// Preferred cruise height above the launch point; InitMotion raises it when the climb, the
    /// turn or the target height needs more room.
    /// </summary>
    public float relatieveFlyHeight = 8f;

    private float startTime;
    private bool started;

    private Vector3 targetPos;
    private float targetH;
    private Vector3 targetTopPos;

    // 加速度
    private float a = 10f;

    private Vector3 direction;

    // 半圆形轨迹半径
    private float r = 1f;

    // 从0到s0，入射阶段最大速度上升到speed
    private float t0;
    // 从t0开始，直到到达最大高度
    private float t1;
    // 过渡阶段最大速度过完半圆形
    private float t2;
    // 目的地阶段最大速度行驶到targetTopPoint上方
    private float t3;
    // 俯冲阶段最大速度行驶半圆弧到目的地
    private float t4;

    /// <summary>
    /// Height covered at constant speed between t0 and t1.
    /// </summary>
    private float h1;

    /// <summary>
    /// Ensures the final dive velocity is set once rather than every frame.
    /// </summary>
    private bool step5Setted = false;

    /// <summary>
    /// Height gained while accelerating, equal to speed squared over 2a; with speed 10 and a 10
    /// this is 5, reached at t0 = 1 second.
    /// </summary>
    private float aH;

    protected override void Update()
    {
        if (started && !exploded)
        {
            float t = Time.time - startTime;
            if (t < t0)
            {
                float dH = 0.5f*a*t*t;
                // The collider is enabled once the missile is more than 1.6 above startPos.
                if (dH > 1.6f)
                {
                    GetComponent<Collider>().enabled = true;
                }
                GetComponent<Rigidbody>().MovePosition(startPos + new Vector3(0, dH, 0));
            }
            else if (t < t1)
            {
                // Adding aH continues from where the accelerating phase ended, since ½·a·t0²
                // equals aH.
                float dH = speed*(t - t0) + aH;
                GetComponent<Rigidbody>().MovePosition(startPos + new Vector3(0,dH,0));
            }
            else if (t < t2)
            {
                float newT = t - t1;
                float rotateT = newT*speed/r;
                float newH = Mathf.Sin(rotateT)*r;
                float intoHeight = targetH - r + newH;
                float newF = r - Mathf.Cos(rotateT)*r;
                Vector3 intoPos = startPos;
                intoPos.y = intoHeight;
                intoPos += direction*newF;
                GetComponent<Rigidbody>().MovePosition(intoPos);

                Vector3 dir = direction*Mathf.Sin(rotateT) + Vector3.up*Mathf.Cos(rotateT);
                GetComponent<Rigidbody>().MoveRotation(Quaternion.LookRotation(dir));
            }
            else if (t < t3)
            {
                float newT = t - t2;
                float planeH = newT*speed;
                Vector3 toTargetTopPos = startPos;
                toTargetTopPos.y = targetH;
                toTargetTopPos += (r + planeH)*direction;
                GetComponent<Rigidbody>().MovePosition(toTargetTopPos);
                GetComponent<Rigidbody>().MoveRotation(Quaternion.LookRotation(direction));
            }
            else if (t < t4)
            {
                float newT = t - t3;
                // The angle runs from HALF_PI down to 0. This takes the missile from level flight
                // r short of targetTopPos to a point r below it, pointing straight down.
                float rotateT = HALF_PI - newT*speed/r;
                float newH = Mathf.Sin(rotateT)*r;
                float upHeight = targetH - r + newH;
                float newF = r - Mathf.Cos(rotateT)*r;
                Vector3 movePos = targetTopPos;
                movePos.y = upHeight;
                movePos += (-direction)*newF;
                GetComponent<Rigidbody>().MovePosition(movePos);

                Vector3 dir = direction*Mathf.Sin(rotateT) - Vector3.up*Mathf.Cos(rotateT);
                GetComponent<Rigidbody>().MoveRotation(Quaternion.LookRotation(dir));
            }
            else if (!step5Setted)
            {
                step5Setted = true;
                rigidBody.rotation = Quaternion.LookRotation(-Vector3.up);
                rigidBody.velocity = new Vector3(0, -speed, 0);
            }
        }
    }

    public void InitMissileProperty(Damage d, CampType oType, Vector3 tPos)
    {
        targetPos = tPos;
        InitTankShellProperty(d, oType);
    }

    protected override void InitMotion()
    {
        rigidBody.isKinematic = false;
        transform.parent = null;
        startTime = Time.time;
        started = true;
        targetH = relatieveFlyHeight + transform.position.y;

        Vector3 posDelt = targetPos - transform.position;
        posDelt.y = 0;
        direction = posDelt.normalized;
        // 无法嵌入，最好高一点点
        if (posDelt.magnitude < 2*r)
        {
            Vector3 newTargetPos = transform.position + direction*2*r;
            newTargetPos.y = targetPos.y;
            targetPos = newTargetPos;
            posDelt = direction*2*r;
        }

        aH = speed*speed*0.5f/a;

        // 最高点高于目标点高于过渡高度
        float minH = Mathf.Max(transform.position.y + aH + r,targetPos.y + r);
        if (targetH < minH)
        {
            targetH = minH;
        }
        targetTopPos = targetPos;
        targetTopPos.y = targetH;

        t0 = speed/a;
        // Worked case with the defaults (speed 10, a 10, r 1), start height 0 and targetH 8: h1 =
        // 8 - 5 - 1 = 2 and t1 = 1.2. Each quarter circle takes π/20 ≈ 0.157 s, and a 20-unit
        // horizontal run gives t3 = 1.8 + t2 ≈ 3.16 and t4 ≈ 3.31.
        h1 = targetH - transform.position.y - speed*speed*0.5f/a - r;
        t1 = h1/speed + t0;

        float oneQuarCycleTime = Mathf.PI*r*0.5f/speed;
        t2 = oneQuarCycleTime + t1;
        t3 = (posDelt.magnitude - 2f*r)/speed + t2;
        t4 = t3 + oneQuarCycleTime;

        transform.rotation = Quaternion.LookRotation(Vector3.up);
    }
}
