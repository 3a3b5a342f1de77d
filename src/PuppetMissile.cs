/*
 * Homing missile. InitPuppetMissleProperty detaches the missile, stores the target, subscribes to
 * the puppet tank's move event when given one, and sets launched. Once the missile is 1.5 units
 * from its start, its collider turns on. From then on, FixedUpdate turns the missile along its
 * velocity and lifts it toward the target. Forward thrust acts the whole time after launch, and
 * each accepted tank move adds a sideways push that steers the missile.
 */
using UnityEngine;

public class PuppetMissile : BaseTankShell
{
    public float thrust = 5;

    bool launched = false;
    float breakAwayLength = 1.5f;
    Vector3 cacheTargetPos;
    PuppetTank puppetTank;

    protected override void Update()
    {
        if (launched)
        {
            // Compares squared distances, so 1.5 units becomes 2.25, which avoids a square root.
            if ((transform.position - startPos).sqrMagnitude > breakAwayLength * breakAwayLength)
            {
                colliderCpnt.enabled = true;
            }
        }
    }

    private void FixedUpdate()
    {
        if (launched && !exploded)
        {
            if (colliderCpnt.enabled)
            {
                Vector3 velo = rigidBody.velocity;
                Quaternion lookAt = Quaternion.LookRotation(velo, transform.up);
                rigidBody.MoveRotation(lookAt);
                Vector3 relativepos = cacheTargetPos - transform.position;
                // The dot product with the local up is positive when the target lies above the
                // nose, giving a lift between -10 and 10 along local up.
                float dotValue = Vector3.Dot(relativepos.normalized, transform.up);
                rigidBody.AddRelativeForce(new Vector3(0, dotValue * 10f, 0));
            }
            rigidBody.AddRelativeForce(new Vector3(0, 0, thrust));
        }
    }

    private void OnDisable()
    {
        if (puppetTank != null)
        {
            // Unsubscribes so the tank's move event no longer reaches a disabled missile.
            puppetTank.onPuppetTankMove -= OnPuppetTankMove;
        }
    }

    public void InitPuppetMissleProperty(Damage d, CampType oType, Vector3 targetPos, PuppetTank thePuppetTank)
    {
        InitTankShellProperty(d.Clone(), oType);
        startPos = transform.position;
        transform.parent = null;
        cacheTargetPos = targetPos;
        if (thePuppetTank != null)
        {
            puppetTank = thePuppetTank;
            puppetTank.onPuppetTankMove += OnPuppetTankMove;
        }
        InitMotion();
    }

    protected override void InitMotion()
    {
        launched = true;
    }

    void OnPuppetTankMove(Vector2 dir)
    {
        Vector3 dir3 = new Vector3(dir.x, 0, dir.y);
        // The sideways force grows with how closely the move direction matches the missile's
        // right, with speed and with frame time. For example, a fully aligned move at speed 10 and
        // 0.02 s gives 1*20*10*0.02, which is 4.
        float dotValue = Vector3.Dot(dir3.normalized, transform.right);
        rigidBody.AddRelativeForce(new Vector3(dotValue * 20 * rigidBody.velocity.magnitude, 0, 0) * Time.deltaTime);
    }
}
