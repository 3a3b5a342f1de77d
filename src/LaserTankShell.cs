/*
 * Continuous laser beam that hangs from the gun and damages hostile tank bodies it touches.
 * InitLaserProperty parents the beam to the origin and opens it. Update then box-casts forward
 * each frame, stretches the line renderer to the hit distance and destroys the beam once duration
 * runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserTankShell : BaseTankShell
{
    public LineRenderer lineRenderer;

    private float duration;
    private bool opened;

    /// <summary>
    /// Records the last time each tank body was damaged, so several tanks in the beam are timed
    /// separately.
    /// </summary>
    private Dictionary<BaseTankBody, float> TargetTankPool = new Dictionary<BaseTankBody, float>();

    protected override void Update()
    {
        if (opened)
        {
            if (duration > 0)
            {
                RaycastHit hit;
                // A thin box with half-extent 0.1 is cast with no length limit and skips the
                // layers in IgnoreRaycastLayerMask.
                Physics.BoxCast(transform.position, Vector3.one*0.1f, transform.forward, out hit, transform.rotation,
                    float.PositiveInfinity, ~IgnoreRaycastLayerMask);

                float dis = Vector3.Distance(hit.point, transform.position);
                lineRenderer.SetPosition(1, new Vector3(0, 0, dis));
                if (hit.collider != null && hit.collider.attachedRigidbody != null)
                {
                    BaseTankBody body = hit.collider.attachedRigidbody.GetComponent<BaseTankBody>();
                    if (body != null && IsHostile(body))
                    {
                        // The first touch damages a body at once; after that, the body takes
                        // damage again only once more than 0.5 seconds have passed, so damage
                        // arrives in ticks rather than every frame.
                        if (!TargetTankPool.ContainsKey(body))
                        {
                            TargetTankPool.Add(body, Time.time);
                            body.ImplementDamage(damage);
                        }
                        else if (Time.time - TargetTankPool[body] > 0.5f)
                        {
                            body.ImplementDamage(damage);
                            TargetTankPool[body] = Time.time;
                        }
                    }
                }
            }
            else
            {
                opened = false;
                Destroy(gameObject);
            }
            duration -= Time.deltaTime;
        }
    }

    public void InitLaserProperty(Damage pDamage, CampType pCamptype, Transform pOrigin, float pDuration)
    {
        InitProperty(pDamage, pCamptype);
        transform.parent = pOrigin;
        duration = pDuration;
        opened = true;
    }
}
