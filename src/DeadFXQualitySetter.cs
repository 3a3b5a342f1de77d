/*
 * Scales a death effect to the quality level. Below level 3 the secondary particle system is
 * hidden. Above level 3 the emission rates are high; otherwise they are low.
 */
using UnityEngine;

public class DeadFXQualitySetter : BaseQualitySetter
{
    [SerializeField]
    private ParticleSystem mainParticle;
    [SerializeField]
    private ParticleSystem subParticle;

    protected override void OnQualityChanged (int level)
    {
        // Level 3 keeps the sub particle active but still takes the low emission rates below.
        if (level < 3) {
            subParticle.gameObject.SetActive (false);
        } else {
            subParticle.gameObject.SetActive (true);
        }
                
        ParticleSystem.EmissionModule mainEmission = mainParticle.emission;
        // `MinMaxCurve` is a struct copy, so the edited curves must be assigned back to `rate` at
        // the end for the change to apply.
        ParticleSystem.MinMaxCurve mainRateOverTime = mainEmission.rate;
                
        ParticleSystem.EmissionModule subEmission = subParticle.emission;
        ParticleSystem.MinMaxCurve subRateOverTime = subEmission.rate;
        // Min and max are set equal so the rate is constant. Levels 4–5 give 100 and 50 particles;
        // levels 0–3 give 20 and 25.
        if (level > 3) {
            mainRateOverTime.constantMax = 100;
            mainRateOverTime.constantMin = 100;
            subRateOverTime.constantMax = 50;
            subRateOverTime.constantMin = 50;
        } else {
            mainRateOverTime.constantMax = 20;
            mainRateOverTime.constantMin = 20;
            subRateOverTime.constantMax = 25;
            subRateOverTime.constantMin = 25;
        }
        mainEmission.rate = mainRateOverTime;
        subEmission.rate = subRateOverTime;

    }
}
