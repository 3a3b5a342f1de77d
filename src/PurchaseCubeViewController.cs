/*
 * Presents or hides the view and passes the same flag to the cube count tween.
 */
using UnityEngine;

public class PurchaseCubeViewController : BaseViewController {
	public BasePlayTween cubeCountView;
	public override void PresentView (bool present)
	{
		base.PresentView (present);
		cubeCountView.PlayTween (present);
	}
}
