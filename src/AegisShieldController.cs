/*
 * Deploys a directional shield for a fixed time. OpenAegisShield turns it toward a point,
 * unparents it from the tank and schedules two timed callbacks: one arms the colliders when the
 * opening animation ends, the other calls CloseAegisShield. While the shield is open, LateUpdate
 * keeps it on the tank's position but not on its rotation. Closing disarms the colliders at once
 * and reparents the shield only after the closing animation.
 */
using UnityEngine;

public class AegisShieldController : SkillController
{
    public BaseTankBody tankBody;
    public AniController shieldAnimation;
    public GoToRotation goToRotation;

    public ShieldCollider shieldCollider;
    public BoxCollider leftShield;
    public BoxCollider rightShield;
    bool opened;
    public bool Opened
    {
        get
        {
            return opened;
        }
    }
    Transform tankTrans;

    void Start()
    {
        tankTrans = tankBody.transform;
    }

    void LateUpdate()
    {
        if (opened)
        {
            transform.position = tankTrans.position;
        }
    }

    /// <summary>
    /// With animation length L, the colliders arm at L and closing starts at 3 + 2L, so they stay
    /// armed for 3 + L seconds; for L = 0.5 that is 3.5 s.
    /// </summary>
    public void OpenAegisShield (Vector3 pos)
    {
        Vector3 dir = pos - tankBody.transform.position;
        Quaternion endRotation = Quaternion.LookRotation(dir, Vector3.up);

        goToRotation.RotateTo(endRotation, shieldAnimation.Length);
        shieldAnimation.PlayForward();
        audioSource.Play();

        transform.parent = null;
        opened = true;

        Invoke("InvokeOpenShieldCollider", shieldAnimation.Length);
        Invoke("CloseAegisShield", 3 + 2 * shieldAnimation.Length);
    }

    public void CloseAegisShield ()
    {
        goToRotation.RotateTo(tankTrans, shieldAnimation.Length);
        shieldAnimation.PlayBack();
        audioSource.Play();

        shieldCollider.Close();
        leftShield.enabled = rightShield.enabled = false;

        Invoke("InvokeSetParent", shieldAnimation.Length);
    }

    void InvokeOpenShieldCollider ()
    {
        shieldCollider.Open();
        leftShield.enabled = rightShield.enabled = true;
    }

    void InvokeSetParent ()
    {
        transform.parent = tankTrans;
        opened = false;
    }

    protected override void OnDead()
    {

    }

}
