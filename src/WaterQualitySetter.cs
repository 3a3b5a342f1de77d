/*
 * Sets the water component's reflection for the quality level. Below level 3 reflection is off and
 * the low layer mask is used; from level 3 reflection is on with the high layer mask. The texture
 * size is 256 in both cases.
 */
using UnityEngine;

public class WaterQualitySetter : BaseQualitySetter
{
    private UnityStandardAssets.Water.Water water;
    [SerializeField]
    private LayerMask lowReflectionLayers;
    [SerializeField]
    private LayerMask highRelectionLayers;
    private LayerMask reflectionLayerMask;

    protected override void OnQualityChanged (int level)
    {
        // The water component is looked up on first use and cached for later quality changes.
        if (water == null) {
            water = GetComponent<UnityStandardAssets.Water.Water> ();
        }

        if (level < 3) {
            water.disableReflect = true;
            water.textureSize = 256;
        } else {
            water.disableReflect = false;
            water.textureSize = 256;

        }
        // reflect layers
        if (level < 3) {
            water.reflectLayers = lowReflectionLayers;
        } else {
            water.reflectLayers = highRelectionLayers;
        }

    }
}
