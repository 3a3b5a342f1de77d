/*
 * Makes the fire tank leap to a point. FlyTo turns the tank toward the point and plays the open
 * animation, and after 0.2 s TankBodyFlyTo sets a velocity for a parabola of fixed height. After 2
 * s the close animation plays. During the jump, FixedUpdate applies a righting torque for about
 * 0.857 s with angular drag set to zero, then restores the drag to 0.05. In showSelfMode only the
 * animation and sounds play and the tank does not move.
 */
using UnityEngine;

public class FireTankFlySystemController : SkillController
{
    public float h = 10;
    public float maxV = 10;
    public FireTank fireTankBody;

    Vector3 cacheFlyToPoint;

    float startBalanceTime;
    bool keepBalance = false;
    Vector3 middleVec;

    public void FlyTo(Vector3 point)
    {
        // When a previous jump is still pending, every timer is cancelled, including a pending
        // TankBodyFlyTo, so the new call restarts the whole sequence.
        if (IsInvoking("CloseFlySystem"))
        {
            CancelInvoke();
        }
        cacheFlyToPoint = point;
        if (!SkillTankBody.showSelfMode)
        {
            fireTankBody.RotateTowards(TankWorldBase.Vector3ToVector2(cacheFlyToPoint - fireTankBody.transform.position));
        }
        //先播放飞行系统打开的动画，延迟后开始移动
        animationCpnt.clip = animationCpnt.GetClip("OpenFlySystem");
        animationCpnt.Play();
        audioSource.Play();
        Invoke("TankBodyFlyTo", 0.2f);
        Invoke("CloseFlySystem", 2f);
    }

    public void Pause()
    {
        if (IsInvoking("TankBodyFlyTo"))
        {
            CancelInvoke("TankBodyFlyTo");
        }
        if (IsInvoking("CloseFlySystem"))
        {
            CancelInvoke("CloseFlySystem");
        }
        animationCpnt.Stop();
    }

    private void FixedUpdate()
    {
        if (keepBalance)
        {
            // The cross product of the tank's up and middleVec is the axis that turns up toward
            // middleVec, the halfway direction between the tank's up at launch and world up,
            // scaled by 20.
            fireTankBody.rigidBody.AddTorque(Vector3.Cross(transform.up, middleVec) * 20);
            if (Time.time - startBalanceTime > 0.857f)
            {
                keepBalance = false;
                fireTankBody.rigidBody.angularDrag = 0.05f;
            }
        }
    }

    #region AnimationMethods
    void JumpTo(Vector3 targetPos)
    {
        Vector3 relativePos = targetPos - fireTankBody.transform.position;
        // The launch velocity comes from the offset to the target, the peak height h, the speed
        // cap maxV and gravity.
        fireTankBody.rigidBody.velocity = TankWorldBase.GetVelocityOfFixHeightParabola(relativePos, h, maxV, Physics.gravity.y);
    }

    void TankBodyFlyTo()
    {
        AudioSource[] audioSources = GetComponents<AudioSource>();
        // Plays the second AudioSource on this object, so at least two must be attached.
        audioSources[1].Play();
        if (SkillTankBody.showSelfMode)
        {
            return;
        }
        keepBalance = true;
        middleVec = (transform.up + Vector3.up).normalized;
        startBalanceTime = Time.time;
        fireTankBody.rigidBody.angularDrag = 0;
        JumpTo(cacheFlyToPoint);
    }

    void CloseFlySystem()
    {
        animationCpnt.clip = animationCpnt.GetClip("CloseFlySystem");
        animationCpnt.Play();
    }
    #endregion

    #region IInterruptable
    protected override void OnDead()
    {
        Pause();
    }
    #endregion
}
