/*
 * Destroys the life object on the same GameObject at its first collision, then removes itself.
 */
using UnityEngine;

public class SelfExplosionObject : MonoBehaviour
{
    void OnCollisionEnter()
    {
        TankWorldLifeObject twlo = GetComponent<TankWorldLifeObject>();
        Damage d = new Damage();
        // A damage and pierce of 100000 are meant to overwhelm any health or armour.
        d.damage = 100000;
        d.armorPierce = 100000;
        twlo.ImplementDamage(d);
        Destroy(this);
    }
}
