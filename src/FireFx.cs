/*
 * Drives the muzzle effect for each shot: a pooled fire sound, the turret recoil animation, a
 * flash light that fades out, and a splash renderer shown briefly. OnFire starts them all, and
 * Update fades the light and hides the splash.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireFx : TankWorldBase
{
    public bool showSplash = true;

    public AudioSource fireSound;

    public Animation turretRecoilAnimation;

    public Light light;

    /// <summary>
    /// This is the intensity the flash starts from each time it fades.
    /// </summary>
    protected float lightIntensity = 1;

    float lightFadeProgress;

    /// <summary>
    /// Sounds are reused when idle, so the pool grows only to the largest number of shots heard at
    /// once.
    /// </summary>
    List<AudioSource> sounds = new List<AudioSource>();

    protected float splashDuration = 0.2f;
    bool onFire;
    float onFireTime;

    void Start()
    {
        // One sound source is created up front, so the first shot needs no new instance.
        AddSound();
    }

    protected virtual void Update()
    {
        if (light != null && light.enabled)
        {
            // Progress rises by 5 per second, so the light fades from lightIntensity to 0 in 0.2
            // s. For example, after 0.1 s it is at half intensity.
            lightFadeProgress += Time.deltaTime * 5f;
            light.intensity = Mathf.Lerp(lightIntensity, 0, lightFadeProgress);
            if (light.intensity <= 0)
            {
                light.intensity = 0;
                light.enabled = false;
                lightFadeProgress = 0;
            }
        }

        // The splash renderer stays visible for splashDuration seconds after a shot, 0.2 s by
        // default.
        if (onFire && Time.time - onFireTime > splashDuration)
        {
            GetComponent<Renderer>().enabled = false;
            onFire = false;
        }
    }

    public virtual void OnFire()
    {
        bool foundSound = false;
        // The first idle source is reused. A new one is made only when every existing one is still
        // playing.
        foreach (AudioSource sound in sounds)
        {
            if (!sound.isPlaying)
            {
                sound.Play();
                foundSound = true;
                break;
            }
        }
        if (!foundSound)
        {
            AddSound().Play();
        }

        if (turretRecoilAnimation != null)
        {
            turretRecoilAnimation.Play();
        }

        if (light != null)
        {
            light.enabled = true;
        }

        if (showSplash)
        {
            GetComponent<Renderer>().enabled = true;
            onFire = true;
            onFireTime = Time.time;
        }

    }

    AudioSource AddSound()
    {
        // Each new source is a copy of the fireSound template, parented here at zero offset so it
        // plays from the muzzle.
        AudioSource sound = (AudioSource)Instantiate(fireSound);
        Transform st = sound.transform;
        st.parent = transform;
        st.localPosition = Vector3.zero;
        sounds.Add(sound);
        return sound;
    }
}
