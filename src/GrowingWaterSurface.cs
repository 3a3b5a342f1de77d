/*
 * When updateWaterY is set, this surface pushes its current height to every float object inside it
 * each frame, so buoyancy follows a rising or falling surface.
 */
using UnityEngine;

public class GrowingWaterSurface : BaseWaterSurface
{
    [SerializeField] private bool updateWaterY;

    void Update()
    {
        if(!updateWaterY)
            return;

        foreach (var floatObject in floatObjects)
        {
            floatObject.waterY = transform.position.y;
        }
    }
	
}
