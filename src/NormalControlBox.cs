/*
 * A pickup that restores normal controls on contact. It then hides itself, turns off its collider,
 * plays its sound, and destroys itself when the clip ends.
 */
using UnityEngine;

public class NormalControlBox : PlayerTankEnterDetector
{
    protected override void OnPlayerTankEnter(SkillTankBody playerTankBody)
    {
        playerTankBody.ControlEffect = new NormalControlEffect();
        GetComponentInChildren<Renderer>().enabled = false;
        colliderCpnt.enabled = false;
        audioSource.Play();
        Destroy(gameObject, audioSource.clip.length);
    }
}
