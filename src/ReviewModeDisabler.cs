/*
 * Deactivates its object at Awake when the review mode flag is on.
 */
using UnityEngine;

public class ReviewModeDisabler : MonoBehaviour {

	void Awake () {
		if (IfShowPackageController.ReviewMode) {
			SetReviewMode ();
		}
	}

	public virtual void SetReviewMode ()
	{
		gameObject.SetActive (false);
	}
}
