using UnityEngine;

public class QualitySetter : BaseQualitySetter
{
    public float shadowDistance = 35f;

    protected override void OnQualityChanged (int level)
    {
        QualitySettings.shadowDistance = shadowDistance;
    }
}
