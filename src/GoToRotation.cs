/*
 * Rotates this transform toward a fixed rotation, or toward a target transform's live rotation,
 * over a duration with eased timing. RotateTo stores the start state in protected fields, which
 * the horizontal subclass reuses in its own Update.
 */
using UnityEngine;

public class GoToRotation : TankWorldBase
{
    protected Transform cacheTarget;
	protected Quaternion cacheRotation;
	protected bool startGoTo;
	protected float startTime;
	protected float timeDuration;

    protected Quaternion startRotation;

    protected virtual void Update()
    {
        if (startGoTo)
        {
            // t is the elapsed share of the duration, so a turn of 1 second started at time 5 is
            // halfway at time 5.5.
            var t = (Time.time - startTime) / timeDuration;
            if (t > 1)
            {
                startGoTo = false;
                // Snapping once t passes 1 lands the rotation exactly on the target despite uneven
                // frame times.
                transform.rotation = cacheTarget != null ? cacheTarget.rotation : cacheRotation;
                return;
            }

			// The target is re-read every frame, so a rotating target transform is followed until
			// the end.
			transform.rotation = Quaternion.Lerp(startRotation, 
			                                     cacheTarget != null ? cacheTarget.rotation : cacheRotation,
			                                     SmoothLerp01(t));
        }
    }

    public void RotateTo(Transform to, float duration)
    {
        cacheTarget = to;
        startTime = Time.time;
        startRotation = transform.rotation;
        timeDuration = duration;
        startGoTo = true;
    }

    public void RotateTo(Quaternion to, float duration)
    {
        cacheTarget = null;
		cacheRotation = to;
        startTime = Time.time;
        startRotation = transform.rotation;
        timeDuration = duration;
        startGoTo = true;
    }
}
