/*
 * Moves this transform from its current position to a fixed point, or to a moving transform, over
 * a given duration with eased interpolation. GoTo records the start position and time and sets
 * startGoTo. Update then lerps each frame and snaps exactly onto the target once the elapsed
 * fraction passes 1. A new GoTo restarts from wherever the object is.
 */
using UnityEngine;

public class GoToPosition : TankWorldBase
{
    Transform cacheTarget;
    Vector3 cachePositon;
    [HideInInspector]
    public bool startGoTo;
    float startTime;
    float timeDuration;

    Vector3 startPos;

    void Update()
    {
        if (startGoTo)
        {
            // If a move starts at time 2 with duration 0.5, then at time 2.25 t is 0.5 and the
            // blend uses SmoothLerp01(0.5).
            var t = (Time.time - startTime) / timeDuration;
            if (t > 1)
            {
                startGoTo = false;
                if (cacheTarget == null)
                {
                    transform.position = cachePositon;
                }
                else
                {
                    transform.position = cacheTarget.position;
                }
                return;
            }

            if (cacheTarget == null)
            {
                transform.position = Vector3.Lerp(startPos, cachePositon, SmoothLerp01(t));
            }
            else
            {
                // The target's position is read anew each frame, so the path bends if the target
                // moves.
                transform.position = Vector3.Lerp(startPos, cacheTarget.position, SmoothLerp01(t));
            }
        }
    }

    public void GoTo(Transform to, float duration)
    {
        cacheTarget = to;
        startTime = Time.time;
        startPos = transform.position;
        timeDuration = duration;
        startGoTo = true;
    }

    public void GoTo(Vector3 po, float duration)
    {
        cacheTarget = null;
        cachePositon = po;
        startTime = Time.time;
        startPos = transform.position;
        timeDuration = duration;
        startGoTo = true;
    }
}
