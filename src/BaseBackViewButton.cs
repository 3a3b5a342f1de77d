/// <summary>
/// Shows or hides itself by playing its tween when a tween target exists.
/// </summary>
public class BaseBackViewButton : GoToViewButton
{
	public void PresentView(bool present) {
        if (tweenTarget != null)
        {
            PlayTween(present);
		}
    }
}
