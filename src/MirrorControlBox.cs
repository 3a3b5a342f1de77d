/*
 * A pickup that swaps the player's controls to the mirrored scheme on contact. It then hides
 * itself, turns off its collider, plays its sound, and destroys itself when the clip ends.
 */
using UnityEngine;

public class MirrorControlBox : PlayerTankEnterDetector
{
    public BoxCollider boxCld;

    protected override void OnPlayerTankEnter(SkillTankBody playerTankBody)
    {
        playerTankBody.ControlEffect = new MirrorControlEffect();
        GetComponentInChildren<Renderer>().enabled = false;
        colliderCpnt.enabled = false;
        audioSource.Play();
        Destroy(gameObject, audioSource.clip.length);
    }
}
