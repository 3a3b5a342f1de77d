/*
 * Puts the rigidbody to sleep when the scene starts, then removes itself.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class SleepRigidbody : TankWorldBase
{
    void Start()
    {
        rigidBody.Sleep();
        Destroy(this);
    }
}
