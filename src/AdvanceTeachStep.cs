/*
 * Runs one configurable tutorial step on top of the base step flow. When the step starts, it
 * applies inspector flags to the player's tank abilities, the on-screen controls and a set of
 * objects. It then shows help gestures, either at once or three seconds later. When the step
 * finishes, `CloseGesture` removes those gestures and cancels any pending delayed show before the
 * base class hands off to the next step. `L1_1FlyOnToContainer_TS` and `PuppetControlStep` derive
 * from it and add swipe actions.
 */
using UnityEngine;

public class AdvanceTeachStep : BaseTeachStep
{
    /// <summary>
    /// Objects switched on when the step starts. They are not switched off again here.
    /// </summary>
    public GameObject[] activeObjects;

    /// <summary>
    /// Paired enable/disable flags. Each disable check runs after its enable check, so if both are
    /// ticked the ability ends up disabled.
    /// </summary>
    public bool tankMove;
    public bool stopTanMove;
    public bool tankFire;
    public bool stopTankFire;
    public bool tankFirstSkill;
    public bool stopTankFirstSkill;
    public bool tankSecondSkill;
    public bool stopTankSecondSkill;

    /// <summary>
    /// Paired show/hide flags for HUD controls. Each hide runs after its show, so ticking both
    /// leaves the control hidden.
    /// </summary>
    public bool showJoyStick = false;
    public bool hideJoyStick = false;
	public bool flickerJoyStick = false;
    public bool showTankShellUI = false;
    public bool hideTankShellUI = false;
    public bool showFirstSkillUI = false;
    public bool hideFirstSkillUI = false;
    public bool showSecondSkillUI = false;
    public bool hideSecondSkillUI = false;

    /// <summary>
    /// When true, gestures appear three seconds after Start instead of immediately.
    /// </summary>
    public bool delayWhileShowGesture;

    /// <summary>
    /// Only used when `finishWay` is `OnTimeDelay`: seconds until `OnFinish` is invoked.
    /// </summary>
    public float delayTime = -1f;
    public bool showSwipeUpGesture = false;
    public bool showSwipeDownGesture = false;
    public bool showTapGesture = false;
    public bool gestureIsDirect;

    /// <summary>
    /// Cached in Start. The player tank must already exist and carry a `SkillTankBody`.
    /// </summary>
    private SkillTankBody tank;
    protected override void Start ()
    {
        // Fetched before `base.Start` so the tank reference is ready for the flag handling below.
        tank = TankWorldBase.GetPlayerTank ().GetComponent<SkillTankBody> ();
        base.Start ();

        if (finishWay == FinishWay.OnTimeDelay) {
            TimeDelayFinish (delayTime);
        }

        // active objects
        foreach (GameObject obj in activeObjects) {
            obj.SetActive (true);
        }

        if (tankMove) {
            tank.canMove = true;
        }

        if (stopTanMove) {
            tank.canMove = false;
        }

        if (tankFire) {
            tank.baseTurret.canFire = true;
        }

        if (stopTankFire) {
            tank.baseTurret.canFire = false;
        }

        if (tankFirstSkill) {
            tank.canUseFirstSkill = true;
        }

        if (stopTankFirstSkill) {
            tank.canUseFirstSkill = false;
        }

        if (tankSecondSkill) {
            tank.canUseSecondSkill = true;
        }

        if (stopTankSecondSkill) {
            tank.canUseSecondSkill = false;
        }

        GameSceneViewController gvc = GameSceneViewController.instance;

        if (showJoyStick) {
            gvc.ShowJoyStickUI (true);
        }

        if (hideJoyStick) {
            gvc.ShowJoyStickUI (false);
        }

        if (showTankShellUI) {
            gvc.ShowTankShellUI (true);
        }

        if (hideTankShellUI) {
            gvc.ShowTankShellUI (false);
        }

        if (showFirstSkillUI) {
            gvc.ShowFirstSkillUI (true);
        }

        if (hideFirstSkillUI) {
            gvc.ShowFirstSkillUI (false);
        }

        if (showSecondSkillUI) {
            gvc.ShowSecondSkillUI (true);
        }

        if (hideSecondSkillUI) {
            gvc.ShowSecondSkillUI (false);
        }

        // Unity `Invoke` counts scaled time, so the three-second wait stretches or stops with
        // `Time.timeScale`.
        if (delayWhileShowGesture) {
            Invoke ("ShowGesture", 3f);
        } else {
            ShowGesture ();
        }
    }

    public override void OnFinish ()
    {
        CloseGesture ();
        base.OnFinish ();
    }

    public override void OnSwipe (GestureDirection gd)
    {
        base.OnSwipe (gd);
    }

    /// <summary>
    /// Cancels a still-pending delayed `ShowGesture` so no gesture pops up after the step has
    /// finished. It then closes each gesture kind that this step's flags enable.
    /// </summary>
    public void CloseGesture ()
    {
        if (IsInvoking ("ShowGesture")) {
            CancelInvoke ("ShowGesture");
        }

        ShowHelpGestureController showgesture = ShowHelpGestureController.instance;

        if (showTapGesture) {
            showgesture.CloseTapGesture ();
        }
        if (showSwipeUpGesture) {
            showgesture.CloseSwipeUpGesture ();
        }
        if (showSwipeDownGesture) {
            showgesture.CloseSwipeDownGesture ();
        }
		if(flickerJoyStick){
			GameSceneViewController.instance.joystickVC.Fliker(false);
		}
    }

    /// <summary>
    /// Places each enabled gesture at this step's transform, which is the world location the player
    /// should act on.
    /// </summary>
    private void ShowGesture ()
    {
        ShowHelpGestureController showgesture = ShowHelpGestureController.instance;

        if (showSwipeUpGesture) {
            showgesture.ShowSwipeUpGestureAt (transform, gestureIsDirect);
        }
        if (showSwipeDownGesture) {
            showgesture.ShowSwipeDownGestureAt (transform, gestureIsDirect);
        }
        if (showTapGesture) {
            showgesture.ShowTapGestureAt (transform);
        }
		
		if(flickerJoyStick){
			GameSceneViewController.instance.joystickVC.Fliker(true);
		}
    }
}
