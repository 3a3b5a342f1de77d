using UnityEngine;

/// <summary>
/// Upgrade view that plays the coin and cube view's tween with its own presentation.
/// </summary>
public class UpGradeViewController : BaseViewController 
{
	public BaseViewController coinCubeView;

	public override void PresentView(bool present)
	{
		base.PresentView(present);
		coinCubeView.PlayTween(present);
	}
}
