/// <summary>
/// Fires the turret on single or double taps that miss the UI, aiming at the best fire position for
/// the touched point. The tap handlers are registered only while the component is enabled.
/// </summary>
public class TapTurretController : BaseTurretController {

    void OnEnable() {
        EasyTouch.On_SimpleTap += OnSimpleTap;
        EasyTouch.On_DoubleTap += OnSimpleTap;
    }

    void OnDisable() {
        EasyTouch.On_SimpleTap -= OnSimpleTap;
        EasyTouch.On_DoubleTap -= OnSimpleTap;
    }

    #region EasyTouchDelegate
    void OnSimpleTap(Gesture gesture) {
        var touchPos = gesture.position;
        if (!IfHitUI(touchPos)) {
            var bestFirePos = baseTurret.GetBestFirePosition(touchPos);
            baseTurret.FireAt(bestFirePos);
        }
    }

    #endregion
}
