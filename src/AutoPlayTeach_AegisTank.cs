/*
 * Makes the player's `AegisTank` do the action matching the gesture mode, aimed at this object's
 * position: tap fires the turret, swipe up opens the shield and swipe down fires the mortar. The
 * base call then closes the gesture and ends the step.
 */
using UnityEngine;

public class AutoPlayTeach_AegisTank : AutoPlayTeach
{
    public override void AssistantControl()
    {
        AegisTank aegisTank = TankWorldBase.GetPlayerTank().GetComponent<AegisTank>();
        switch (controlMode)
        {
            case ControlMode.showTapGesture:
                {
                    aegisTank.baseTurret.FireAt(transform.position);
                }
                break;
            case ControlMode.showSwipeUpGesture:
                {
                    aegisTank.aegisShieldController.OpenAegisShield(transform.position);
                }
                break;
            case ControlMode.showSwipeDownGesture:
                {
                    (aegisTank.baseTurret as AegisTurret).FireMortarAt(transform.position);
                }
                break;
            default:
                {
                }
                break;
        }

        base.AssistantControl();
    }
}
