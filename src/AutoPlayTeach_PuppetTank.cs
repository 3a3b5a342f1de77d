/*
 * Makes the player's `PuppetTank` act for the current mode. Tap fires at this position, swipe up
 * takes control of `puppetTarget` for `puppetControlTime` seconds and swipe down launches a puppet
 * missile here. The base call then ends the step.
 */
using UnityEngine;

public class AutoPlayTeach_PuppetTank : AutoPlayTeach
{
    public BaseTankBody puppetTarget;
    /// <summary>
    /// Duration passed to `StartPuppetControl`; it defaults to 8 seconds.
    /// </summary>
    public float puppetControlTime = 8f;
	
	public override void AssistantControl()
	{
		PuppetTank pupptTank = TankWorldBase.GetPlayerTank().GetComponent<PuppetTank>();
		switch(controlMode)
		{
		case ControlMode.showTapGesture:
		{
			pupptTank.baseTurret.FireAt(transform.position);
		}
		break;
		case ControlMode.showSwipeUpGesture:
		{
			(pupptTank.baseTurret as PuppetTankTurret).StartPuppetControl(puppetTarget, puppetControlTime);
		}
		break;
		case ControlMode.showSwipeDownGesture:
		{
			(pupptTank.baseTurret as PuppetTankTurret).missileController.StartLaunchPuppetMissile(transform.position);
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
