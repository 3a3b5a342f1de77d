/*
 * Adds swipe skills on top of joystick control. A touch that misses the UI records its finger and
 * gesture and caches the rigidbody under it on the skill body. When that finger's swipe ends,
 * ending above the start fires the first skill, otherwise the second, both given the start
 * position. A fingerIndex of -1 means no touch is being tracked.
 */
using UnityEngine;

public class SkillTankController : JoystickTankController
{

	public SkillTankBody skillTankBody;

	protected override void Start ()
	{
		base.Start ();

		// The body must be a SkillTankBody; otherwise this is null.
		skillTankBody = baseTankBody as SkillTankBody;
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();

		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}




	private void On_TouchStart (Gesture gesture)
	{
		if (!IfHitUI (gesture.position)) {
			fingerIndex = gesture.fingerIndex;
			cacheGesture = gesture;

			RaycastHit hit = GetWorldHitByScreenPoint (gesture.position);
			skillTankBody.cachedRigidbody = hit.rigidbody;
		}
	}

	void On_TouchUp (Gesture gesture)
	{
		// Only the tracked finger resets the index; releases of other fingers are ignored.
		if (gesture.fingerIndex == fingerIndex) {
			fingerIndex = -1;
		}
	}

    // Swipe Event
    void On_SwipeEnd(Gesture gesture)
    {
        if (gesture.fingerIndex == fingerIndex)
        {
            fingerIndex = -1;
            // The end and start are compared by screen y. Ending higher selects the first skill;
            // ending equal or lower selects the second.
            if (gesture.position.y > cacheGesture.position.y)
            {
                skillTankBody.ActivateFirstSkill(cacheGesture.position);
            }
            else
            {
                skillTankBody.ActivateSecondSkill(cacheGesture.position);
            }


        }

        // This is cleared on every swipe end, even from a finger that is not tracked.
        skillTankBody.cachedRigidbody = null;
    }




	private int fingerIndex = -1;

	private Gesture cacheGesture;


}
