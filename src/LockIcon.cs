/// <summary>
/// Plays its tween forward while the current tank is locked and backward once it is unlocked,
/// re-checking on enable, on a current-tank change and on any tank unlock.
/// </summary>
public class LockIcon : BasePlayTween
{
    void OnEnable()
    {
        Refresh();
        DataBaseController.onCurrentTankChanged += OnCurrenTankChanged;
        DataBaseController.onTankUnlocked += OnTankUnlocked;
    }

    void OnDisable()
    {
        DataBaseController.onCurrentTankChanged -= OnCurrenTankChanged;
        DataBaseController.onTankUnlocked -= OnTankUnlocked;
    }

    void Refresh()
    {
        if (DataBaseController.IfTankUnlocked(TankWorldBase.CurrentTank))
        {
            PlayTween(false);
        }
        else
        {
            PlayTween(true);
        }
    }

    void OnCurrenTankChanged()
    {
        Refresh();
    }

    void OnTankUnlocked(TankType tankType)
    {
        Refresh();
    }
}
