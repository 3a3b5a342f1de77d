/// <summary>
/// Base for components that refresh on enable and whenever the current tank changes, listening only
/// while enabled; subclasses supply Refresh and may override the handler.
/// </summary>
public abstract class CurrentTankChangeObserver : TankWorldBase 
{
    //main current tank change interface

    protected virtual void OnEnable()
    {
        Refresh();
        DataBaseController.onCurrentTankChanged += OnCurrentTankChanged;
    }

    protected virtual void OnDisable()
    {
        DataBaseController.onCurrentTankChanged -= OnCurrentTankChanged;
    }

    public abstract void Refresh();

    protected virtual void OnCurrentTankChanged()
    {
        Refresh();
    }
}
