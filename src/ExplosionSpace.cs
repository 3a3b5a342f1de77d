/*
 * A trigger volume that marks each life object entering it to explode on its next collision.
 */
using UnityEngine;

public class ExplosionSpace : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        // Trigger colliders are skipped. Objects already carrying a SelfExplosionObject are
        // skipped too, so each one gets a single marker.
        if (!other.isTrigger && other.GetComponentInParent<SelfExplosionObject>() == null)
        {
            TankWorldLifeObject twlo = other.GetComponentInParent<TankWorldLifeObject>();
            if (twlo != null)
            {
                twlo.gameObject.AddComponent<SelfExplosionObject>();
            }
        }
    }
}
