/*
 * Tank body with two touch-activated skills, each gated by a TimeCD. Subclasses check the in-CD
 * helpers, which show an alert while cooling down, and call the start-CD helpers after firing.
 * Those also count skill uses for the friendly camp. On death it stores the body's final position
 * and rotation in a static field.
 */
using UnityEngine;

public abstract class SkillTankBody : BaseTankBody
{
	public static bool showSelfMode=false;

	public static V3AndQuat currentTankDeadPosAndRot;

	public TimeCD firstSkillTimeCD;
	public TimeCD secondSkillTimeCD;

	public bool  canUseFirstSkill=true;
	public bool  canUseSecondSkill=true;

	/// <summary>
	/// The skill controller sets this to the rigidbody under the touch start and clears it when a
	/// swipe ends.
	/// </summary>
	[HideInInspector]
	public Rigidbody cachedRigidbody;

	public abstract void ActivateFirstSkill (Vector2 touchPos);

	public abstract void ActivateSecondSkill (Vector2 touchPos);

	public  virtual void ShowFirstSkill(){
	}
	public  virtual void ShowSecondskill(){
	}


	protected bool IfFirstSkillInCD ()
	{
		if (firstSkillTimeCD.isCDing) {
			firstSkillTimeCD.ShowInCDAlert ();
			return true;
		}
		return false;
	}

	protected bool IFSecondSkillInCD ()
	{
		if (secondSkillTimeCD.isCDing) {
			secondSkillTimeCD.ShowInCDAlert ();
			return true;
		}
		return false;
	}

	protected void StartFirstSkillCD ()
	{
		firstSkillTimeCD.StartCoolDown ();
		UseSkillStatistic ();
	}

	protected void StartSecondSkillCD ()
	{
		secondSkillTimeCD.StartCoolDown ();
		UseSkillStatistic ();
	}

	protected void UseSkillStatistic ()
	{
		// Only friendly-camp tanks raise the global skill-use counter.
		if (ObjectCampType == CampType.friendlyForce) {

			GameSceneController.skillUse++;
		}
	}



	protected override void OnDead ()
	{
		base.OnDead ();
		currentTankDeadPosAndRot = new V3AndQuat (transform);
	}

}
