/*
 * Prints a message when a BaseTurret_OnFire message reaches this object.
 */
using UnityEngine;

public class TestSendmessage : MonoBehaviour {

    void BaseTurret_OnFire()
    {
        print("sonclass get on fire");
    }
}
