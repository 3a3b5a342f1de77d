/*
 * Runs a timed flame thrower. OpenFireSystem plays the opening animation, starts the flames and
 * fire sound when it ends, and schedules the close so the closing animation finishes at
 * durationTime. While flames run, every collider that stays in this object's trigger gets a
 * burning debuff. Close, Pause and OnDead end it early.
 */
using UnityEngine;

public class FireTankFireSystemController : SkillController
{
    public float durationTime = 5f;
    float onFireLastTime = 4f;
    public Damage damageOfFire;

    public ParticleSystem[] firePSs;
    public AniController fireSystemAniController;
    public AudioSource fireSystemFireSound;
    public AudioSource openFireSystemSound;

    /// <summary>
    /// fireSystemIsOpen spans the whole cycle from opening until closing starts, while open is true
    /// only while flames play and gates the damage.
    /// </summary>
    bool fireSystemIsOpen = false;
    bool open = false;

    public void OpenFireSystem()
    {
        fireSystemIsOpen = true;
        OpenFireSystemAnimation();
        Invoke("StartOpenFire", fireSystemAniController.Length);
        // With durationTime 5 and an animation length of 1, flames start at 1, closing starts at 4
        // and the close animation ends at 5.
        Invoke("CloseFireSystemAnimation", durationTime - fireSystemAniController.Length);
    }

    public void Pause()
    {
        if (fireSystemAniController.IsPlaying)
        {
            fireSystemAniController.Pause();
            openFireSystemSound.Pause();
        }
        fireSystemFireSound.Stop();
        foreach (ParticleSystem ps in firePSs)
        {
            ps.Stop();
        }
        open = false;
        CancelInvoke();
    }

    public void Close()
    {
        CancelInvoke("StartOpenFire");
        CloseFireSystemAnimation();
    }

    #region Animaiton
    void OpenFireSystemAnimation()
    {
        fireSystemAniController.PlayForward();
        openFireSystemSound.Play();
    }

    void StartOpenFire()
    {
        fireSystemFireSound.Play();
        foreach (ParticleSystem ps in firePSs)
        {
            ps.Play();
        }
        open = true;
    }

    void CloseFireSystemAnimation()
    {
        // Makes closing run at most once per opening, so the still-scheduled close after an early
        // Close() does nothing.
        if (!fireSystemIsOpen)
        {
            return;
        }
        fireSystemIsOpen = false;
        foreach (ParticleSystem ps in firePSs)
        {
            ps.Stop();
        }
        fireSystemFireSound.Stop();
        open = false;
        openFireSystemSound.Play();
        fireSystemAniController.PlayBack();
    }
    #endregion

    private void OnTriggerStay(Collider co)
    {
        if (!open)
        {
            return;
        }
        // Runs every physics step for each collider still inside the trigger, passing the
        // launcher's camp, the fire damage and a 4-second burn.
        CatchFireDebuff.AddDebuffTo(co, ObjectCampType, damageOfFire, onFireLastTime);
    }

    #region IInterruptable
    public void OnGetInWater()
    {
        Close();
    }

    protected override void OnDead()
    {
        Pause();
    }
    #endregion
}
