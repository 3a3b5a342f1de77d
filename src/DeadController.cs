/*
 * Turns a destroyed tank into a wreck that sinks and disappears. InitWithDeadType is the entry
 * point: it strips control, body and turret components. For damage deaths it spawns a death effect
 * that follows the wreck and delays the sinking. StartSinkDown then detaches the object, removes
 * its physics, and sets the Update flag that lowers it until it is destroyed.
 */
using UnityEngine;

public class DeadController : TankWorldBase
{
    bool startDeadSink;
    float startTime;

    GameObject dFX;

    DeadType deadType;

    /// <summary>
    /// Update does two things: it drives the sinking once started, and it keeps the effect 0.9
    /// units above the wreck.
    /// </summary>
    void Update()
    {
        if (startDeadSink)
        {
            SinkDown();
        }
        if (dFX == null)
            return;
        Vector3 pos = transform.position;
        pos.y += 0.9f;
        dFX.transform.position = pos;
    }

    public void InitWithDeadType(DeadType dType)
    {
        deadType = dType;
        StartDeadFX();
    }

    void StartDeadFX()
    {
        // Removing these components first stops the tank from driving, aiming or being treated as
        // a live body while the effect plays.
        BaseTankController[] btcs = GetComponentsInChildren<BaseTankController>();
        foreach (BaseTankController btc in btcs)
        {
            Destroy(btc);
        }

        Destroy(GetComponent<BaseTankController>());
        Destroy(GetComponentInChildren<BaseTurretController>());

        Destroy(GetComponent<BaseTankBody>());
        Destroy(GetComponentInChildren<BaseTurret>());

        if (deadType == DeadType.DamageDead)
        {
            dFX = InstantiateResourceAndSetRoot(ResourcePath.deadFX, transform);
            dFX.GetComponent<BaseFX>().StartFX();
            // The player's wreck starts sinking after a fixed 1 s. Other tanks wait for the death
            // particle system's duration.
            if (tag == "Player")
            {
                // Invoke calls the method by its name as a string, so renaming StartSinkDown would
                // silently disable the sinking.
                Invoke("StartSinkDown", 1);
            }
            else
            {
                Invoke("StartSinkDown", dFX.GetComponent<ParticleSystem>().duration);
            }

        }
        else
        {
            StartSinkDown();
        }
    }

    void StartSinkDown()
    {
        // The object is detached so it sinks on its own. Floating, constant force, rigidbody and
        // colliders are removed so nothing pushes it back up or collides with it.
        transform.parent = null;
        DestroyComponent<FloatObject>(gameObject);
        DestroyComponent<ConstantForce>(gameObject);

        DestroyComponent<Rigidbody>(gameObject);
        Collider[] clds = GetComponentsInChildren<Collider>();
        foreach (Collider cld in clds)
        {
            Destroy(cld);
        }
        startDeadSink = true;
        startTime = Time.time;


    }

    void SinkDown()
    {
        Vector3 pos = transform.position;
        // It sinks at 1 unit per second and is destroyed after 1.2 s, so it ends about 1.2 units
        // lower.
        pos.y -= 1f * Time.deltaTime;
        transform.position = pos;
        if (Time.time - startTime > 1.2f)
        {
            Destroy(gameObject);
        }
    }
}
