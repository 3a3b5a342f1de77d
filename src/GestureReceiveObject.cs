/// <summary>
/// Turns EasyTouch taps and vertical swipes into OnTap and OnSwipe messages sent to
/// messageReceiver, which defaults to this GameObject. A touch starting off the UI records its
/// finger and starting gesture. The matching swipe end compares end and start heights to choose up
/// or down. Unless atAnyPlace is set, taps must hit this object and swipes must start within
/// HALF_REGION pixels of its screen position.
/// </summary>
public class GestureReceiveObject : TankWorldBase {
	const int HALF_REGION = 100;
	public UnityEngine.GameObject messageReceiver;
	public bool atAnyPlace;

	Gesture cacheGesture;
	/// <summary>
	/// -1 means no finger is tracked; touch up or a handled swipe end resets it.
	/// </summary>
	int fingerIndex = -1;

	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		EasyTouch.On_SimpleTap += On_SimpleTap;

		if (messageReceiver == null) {
			messageReceiver = this.gameObject;
		}
	}

	void OnDisable()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}

	void OnDestroy()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}

	void On_TouchStart(Gesture gesture)
	{
		if (!TankWorldBase.IfHitUI(gesture.position)) {
			fingerIndex = gesture.fingerIndex;
			cacheGesture = gesture;
		}
	}

	void On_TouchUp(Gesture gesture)
	{
		if (gesture.fingerIndex == fingerIndex) {
			fingerIndex = -1;
		}
	}

	void On_SimpleTap(Gesture gesture)
	{
		if (!atAnyPlace && GetGameObjectByScreenPoint(gesture.position) != gameObject) {
			return;
		}

		if (messageReceiver != null) {
			messageReceiver.SendMessage("OnTap", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	void On_SwipeEnd(Gesture gesture)
	{
		if (gesture.fingerIndex == fingerIndex) {
			fingerIndex = -1;
			if (!atAnyPlace) {
				var gesturePos = cacheGesture.position;
				var goPos = (UnityEngine.Vector2)TankWorldBase.MainCamera.WorldToScreenPoint(transform.position);

				// The start point must lie inside a 200-pixel square centred on the object's
				// screen position.
				if (UnityEngine.Mathf.Abs(gesturePos.x - goPos.x) < HALF_REGION && UnityEngine.Mathf.Abs(gesturePos.y - goPos.y) < HALF_REGION) {
					;
				} else {
					return;
				}
			}


			// Equal heights count as a downward swipe.
			if (gesture.position.y > cacheGesture.position.y) {
				if (messageReceiver != null)
					messageReceiver.SendMessage("OnSwipe", GestureDirection.SwipeUp, UnityEngine.SendMessageOptions.DontRequireReceiver);
			} else {
				if (messageReceiver != null)
					messageReceiver.SendMessage("OnSwipe", GestureDirection.SwipeDown, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}

		}
	}
}
