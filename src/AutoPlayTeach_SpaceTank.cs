/*
 * Makes the player's `SpaceTank` act for the current mode. Tap fires here, swipe up runs the
 * exchange between `exchangeTarget` and the tank, and swipe down sets a bomb. The base call then
 * closes the gesture and ends the step.
 */
using UnityEngine;

public class AutoPlayTeach_SpaceTank : AutoPlayTeach
{
    public Transform exchangeTarget;

	public override void AssistantControl()
	{
		SpaceTank spaceTank = TankWorldBase.GetPlayerTank().GetComponent<SpaceTank>();
		switch(controlMode)
		{
		case ControlMode.showTapGesture:
		{
			spaceTank.baseTurret.FireAt(transform.position);
		}
		break;
		case ControlMode.showSwipeUpGesture:
		{
            // `exchangeTarget` must be assigned in the inspector for the swipe-up mode.
            spaceTank.spaceTankExchangeController.ActiveExchange(exchangeTarget, spaceTank.transform);
		}
		break;
		case ControlMode.showSwipeDownGesture:
		{
			spaceTank.spaceTankSpaceBombController.SetBomb();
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
