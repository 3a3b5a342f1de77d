/*
 * Makes the player's `FireTank` act for the current gesture mode. Tap fires at this position,
 * swipe up flies the tank here and swipe down starts the flame system, after which the base class
 * closes the gesture and ends the step. The swipe-up gesture also turns on an optional
 * `ParbolaTrackHelper` on this object.
 */
using UnityEngine;

public class AutoPlayTeach_FireTank : AutoPlayTeach
{
    public enum FireTankControlMode { fire, flyTo, frame }
    public FireTankControlMode fireTankControlMode;
    public override void AssistantControl()
    {
        FireTank fireTank = TankWorldBase.GetPlayerTank().GetComponent<FireTank>();
        switch (controlMode)
        {
            case ControlMode.showTapGesture:
                {
                    fireTank.baseTurret.FireAt(transform.position);
                }
                break;
            case ControlMode.showSwipeUpGesture:
                {
                    fireTank.flySystemController.FlyTo(transform.position);
                }
                break;
            case ControlMode.showSwipeDownGesture:
                {
                    (fireTank.baseTurret as FireTankTurret).ActivateFlameSystem();
                }
                break;
            default:
                {
                    
                }
                break;
        }
        base.AssistantControl();
    }

    protected override void ShowSwipeUpGesture()
    {
        // The gesture is shown first; then the `ParbolaTrackHelper` on the same object, if any, is
        // enabled for the swipe-up case.
        base.ShowSwipeUpGesture();
        // apply ParbolaTrackHelper
        ParbolaTrackHelper helper = GetComponent<ParbolaTrackHelper>();
        if (helper != null)
        {
            helper.enabled = true;
        }
    }
}
