/*
 * Places foam just above the water, at waterY + 0.1. Its start size is 1 when entering water and
 * 0.5 otherwise, and it is destroyed once its last particles can have died.
 */
using UnityEngine;

public class WaterFoam : TankWorldBase
{
    public void InitWithWaterY(float waterY, bool getInWater)
    {
        Vector3 po = transform.position;
        po.y = waterY + 0.1f;
        transform.position = po;

        float duration = GetComponent<ParticleSystem>().duration + GetComponent<ParticleSystem>().startLifetime;
        Destroy(gameObject, duration);
        GetComponent<ParticleSystem>().startSize = getInWater ? 1f : 0.5f;
    }
}
