/// <summary>
/// Sends its click to the linked AlertView as confirm or cancel according to buttonType; anything
/// other than ConfirmButton counts as cancel.
/// </summary>
public class AlertViewConfirmButton : BasePlayTween
{
    public enum AlertViewButton
    {
        ConfirmButton,
        CancelButton,
    }
    public AlertViewButton buttonType;
    public AlertView alertView;

    void OnClick()
    {
        if (buttonType == AlertViewButton.ConfirmButton)
        {
            alertView.OnConfirmButtonClick();
        }
        else
        {
            alertView.OnCancelButtonClick();
        }
    }
}
