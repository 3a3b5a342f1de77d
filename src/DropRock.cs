/*
 * A falling object that deals its configured damage to any life object it hits through that
 * object's rigidbody.
 */
using UnityEngine;

public class DropRock : TankWorldBase
{
    public Damage damage;

    void OnCollisionEnter(Collision c)
    {
        if (c.rigidbody != null)
        {
            // The damage target is looked up only on the rigidbody's own object, not on its
            // children.
            TankWorldLifeObject twlo = c.rigidbody.GetComponent<TankWorldLifeObject>();
            if (twlo != null)
            {
                twlo.ImplementDamage(damage);
            }
        }
    }
}
