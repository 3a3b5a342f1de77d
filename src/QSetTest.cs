/*
 * On click, steps the quality level up or down. With setShadow set, it doubles or halves the
 * shadow cascades instead, then logs both settings.
 */
using UnityEngine;

public class QSetTest : MonoBehaviour {

	public bool up;
	public bool setShadow;

	void OnClick()
	{
		if (!setShadow)
		{
			if (up)
			{
				QualityController.IncreaseQuality();
			}
			else
			{
				QualityController.DecreaseQuality();
			}
		}
		else 
		{
			if (up)
			{
				QualitySettings.shadowCascades *= 2;
			}
			else
			{
				QualitySettings.shadowCascades /= 2;
			}
		}

		LogController.LogInfo("QualityLevel:" + QualitySettings.GetQualityLevel() + "\nShadowSetting:" +  QualitySettings.shadowCascades);
	}
}
