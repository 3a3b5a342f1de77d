/*
 * Plays an effect's sound and particles together and reports how long the combined effect lasts. A
 * separate audio source is played when the effect stops.
 */
using UnityEngine;

public class BaseFX : TankWorldBase
{
    public AudioSource stopAudioSource;

    protected float fxLength;

    public virtual float FXLength
    {
        get
        {
            // The getter returns the longer of the clip length and the particle duration plus
            // start lifetime. For example, a 2 s clip with 1 s duration and 1.5 s lifetime gives
            // 2.5. The stored fxLength is not read here.
            float soundL = (audioSource == null) ? 0 : audioSource.clip.length;
            float particleL = (particleSystemCpnt == null) ? 0 : particleSystemCpnt.duration + particleSystemCpnt.startLifetime;
            return soundL > particleL ? soundL : particleL;
        }
        set
        {
            fxLength = value;
        }
    }

    public virtual void StartFX()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
        if (particleSystemCpnt != null)
        {
            particleSystemCpnt.Play();
        }
    }

    /// <summary>
    /// Stopping only plays the stop sound. The sound and particles started by StartFX are left to
    /// finish on their own.
    /// </summary>
    public virtual void StopFX()
    {
        if (stopAudioSource != null)
        {
            stopAudioSource.Play();
        }
    }
}
