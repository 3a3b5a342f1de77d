/*
 * Watches rigidbodies entering and leaving this trigger and marks their FloatObject as in or out
 * of water. On enter it adds or fetches a FloatObject on the rigidbody and hands it this surface's
 * height. It counts the event only when the touching collider is one of that object's own
 * non-trigger colliders. It keeps such objects in floatObjects, which subclasses can update.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class BaseWaterSurface : TankWorldBase
{
    protected System.Collections.Generic.List<FloatObject> floatObjects = new System.Collections.Generic.List<FloatObject>();

    void OnTriggerEnter(Collider other)
    {
        FloatObject floatObject;
        if (other.attachedRigidbody != null)
        {
            // Calling InitWithWaterY on every enter is harmless, because it returns early once the
            // object is inited.
            floatObject = ForceGetComponent<FloatObject>(other.attachedRigidbody);
            floatObject.InitWithWaterY(transform.position.y);
        }
        else
        {
            return;
        }

        // Trigger colliders or stray colliders on the same rigidbody fail this check, so they
        // can't raise or lower the object's in-water count.
        if (floatObject.IsMyCollider(other))
        {
            floatObject.SetInWater(true);

            if(!floatObjects.Contains(floatObject))
            {
                floatObjects.Add(floatObject);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        FloatObject floatObject;
        if (other.attachedRigidbody != null)
        {
            floatObject = ForceGetComponent<FloatObject>(other.attachedRigidbody);
        }
        else
        {
            return;
        }

        if (floatObject.IsMyCollider(other))
        {
            floatObject.SetInWater(false);
            floatObjects.Remove(floatObject);
        }
    }
}
