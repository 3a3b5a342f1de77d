/*
 * An object that is put to sleep at load and has gravity turned on by its first collision.
 */
using UnityEngine;

public class Trap : TankWorldBase
{
    void Awake()
    {
        rigidBody.Sleep();
    }

    void OnCollisionEnter()
    {
        rigidBody.useGravity = true;
    }

}
