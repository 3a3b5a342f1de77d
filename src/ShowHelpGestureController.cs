/*
 * Shows and hides tutorial gesture hints: swipe up, swipe down, tap and a come-here arrow. It
 * exposes itself through a static instance. Each Show method has two forms. One takes a world
 * point, converts it to a UI point once and places the hint there, so the hint stays put. The
 * other takes a transform and hands it to the hint's UIObjectLockWorldObject, so the hint follows
 * that object. Each Close method deactivates its hint's GameObject. The swipe tweens are kept from
 * switching themselves off when they finish, so they stay visible until the matching Close method
 * is called.
 */
using UnityEngine;
using AnimationOrTween;

public class ShowHelpGestureController : TankWorldBase {
	public static ShowHelpGestureController instance;
	public BasePlayTween swipeUpPt;
	public GameObject directSwipeUpObj;
	public BasePlayTween swipeDownPt;
	public GameObject directSwipeDownObj;
	public GameObject comeHereArrowPt;
	public GameObject tapGesture;
	public BasePlayTween leftShiftPt;
	public GameObject directLeftShiftObj;
	public BasePlayTween spacePt;
	public GameObject directSpaceObj;
	public BasePlayTween clickGesture;


	void Awake() {
		instance = this;
		// Without this, a finished tween could hide the swipe hint before the tutorial closes it.
		swipeUpPt.disableWhenFinished = DisableCondition.DoNotDisable;
		swipeDownPt.disableWhenFinished = DisableCondition.DoNotDisable;
	}

	public void ShowSwipeUpGestureAt(Vector3 wPoint, bool isDirect) {
		// The conversion happens once, so the hint does not follow the point if the camera moves
		// afterwards.
		Vector3 screenPoint = GetUiPointByWorldPoint(wPoint);
		swipeUpPt.PlayTween(true);
		swipeUpPt.transform.localPosition = screenPoint;
	}

	public void ShowSwipeUpGestureAt(Transform t, bool isDirect) {
		swipeUpPt.PlayTween(true);
		// A hint object needs a UIObjectLockWorldObject component for this form of the call.
		swipeUpPt.GetComponent<UIObjectLockWorldObject>().lockTarget = t;
	}
	public void CloseSwipeUpGesture() {
		swipeUpPt.gameObject.SetActive(false);
	}

	public void ShowSwipeDownGestureAt(Vector3 wPoint, bool isDirect) {
		Vector3 screenPoint = GetUiPointByWorldPoint(wPoint);
		swipeDownPt.PlayTween(true);
		swipeDownPt.transform.localPosition = screenPoint;
	}

	public void ShowSwipeDownGestureAt(Transform t, bool isDirect) {
		swipeDownPt.PlayTween(true);
		swipeDownPt.GetComponent<UIObjectLockWorldObject>().lockTarget = t;
	}

	public void CloseSwipeDownGesture() {
		swipeDownPt.gameObject.SetActive(false);
	}

	public void ShowTapGestureAt(Vector3 wPoint) {
		Vector3 screenPoint = GetUiPointByWorldPoint(wPoint);
		tapGesture.SetActive(true);
		tapGesture.transform.localPosition = screenPoint;
	}

	public void ShowTapGestureAt(Transform t) {
		tapGesture.SetActive(true);
		tapGesture.GetComponent<UIObjectLockWorldObject>().lockTarget = t;
	}

	public void CloseTapGesture() {
		tapGesture.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unlike the other point forms, this point is used as a UI local position without any
	/// conversion from world space.
	/// </summary>
	public void ShowComeHereArrowAt(Vector3 sPoint) {
		comeHereArrowPt.SetActive(true);
		comeHereArrowPt.transform.localPosition = sPoint;
	}

	public void ShowComeHereArrowAt(Transform t) {
		comeHereArrowPt.SetActive(true);
		comeHereArrowPt.GetComponent<UIObjectLockWorldObject>().lockTarget = t;
	}

	public void CloseComeHereArrow() {
		comeHereArrowPt.gameObject.SetActive(false);
	}
}
