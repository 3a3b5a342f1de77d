/*
 * Sets the target rigidbody's center of mass to this transform's local position once, at Start.
 */
using UnityEngine;

public class CenterOfMassSetter : MonoBehaviour
{
    public Rigidbody targetRigidbody;

    void Start()
    {
        targetRigidbody.centerOfMass = transform.localPosition;
    }
}
