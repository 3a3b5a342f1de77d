/*
 * When keepHorizontal is set, the target's forward direction is flattened onto the horizontal
 * plane and the transform turns to face it, so the turn ends with no pitch or roll. Otherwise it
 * behaves exactly like GoToRotation.
 */
using UnityEngine;

public class GoToRotationHorizontal : GoToRotation
{
    public bool keepHorizontal;

    protected override void Update()
    {
        if (!keepHorizontal)
        {
            base.Update();
            return;
        }

        if (startGoTo)
        {
            var t = (Time.time - startTime) / timeDuration;
            Quaternion target = cacheTarget != null ? cacheTarget.rotation : cacheRotation;
            Vector3 targetDir = target * Vector3.forward;
            targetDir.y = 0f;

            if (t > 1)
            {
                startGoTo = false;
				transform.rotation = Quaternion.LookRotation(targetDir);
                return;
            }

			// The start rotation keeps its full tilt, so any pitch or roll fades out over the turn
			// rather than vanishing at once.
			transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(targetDir),
			                                     SmoothLerp01(t));
        }
    }

    public void SetHorizontalMode(bool h)
    {
        keepHorizontal = h;
    }
}
