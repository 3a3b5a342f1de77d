/*
 * Scales splash volume with entry speed, full at 10 or more, so speed 5 gives 0.5. The splash is
 * destroyed after the longer of its particle lifetime and its audio clip.
 */
using UnityEngine;

public class WaterSplash : TankWorldBase
{
    public void InitWithInWaterSpeed(float inWaterSpeed)
    {
        float volume = Mathf.Clamp01(inWaterSpeed / 10f);
        GetComponent<AudioSource>().volume = volume;
        float duration = Mathf.Max(GetComponent<ParticleSystem>().duration + GetComponent<ParticleSystem>().startLifetime, GetComponent<AudioSource>().clip.length);
        DestroyObject(gameObject, duration);
    }
}
