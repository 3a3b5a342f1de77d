/*
 * At Awake, when review mode is on, moves the object left in local space by moveLeft, which is 215
 * by default.
 */
using UnityEngine;

public class ReviewModeMovePos : MonoBehaviour {
	public float moveLeft = 215;
	
	void Awake () {
		if (IfShowPackageController.ReviewMode) {
			SetReviewMode ();
		}
	}
	
	public virtual void SetReviewMode ()
	{
		var pos = transform.localPosition;
		pos.x -= moveLeft;
		transform.localPosition = pos;
	}
}
