/*
 * A tutorial step in which swiping up flies the player's `FireTank` to this step's position and
 * starts the first skill's cooldown. The base class still handles finishing on the swipe.
 */
using UnityEngine;

public class L1_1FlyOnToContainer_TS : AdvanceTeachStep
{
    public override void OnSwipe(GestureDirection gd)
    {
        // The base call runs first, so if this step finishes on swipe up, `OnFinish` is triggered
        // before the flight starts.
        base.OnSwipe(gd);

        if (gd == GestureDirection.SwipeUp)
        {
            FireTank firekTank = TankWorldBase.GetPlayerTank().GetComponent<FireTank>();
            firekTank.flySystemController.FlyTo(transform.position);
            // start CD
            firekTank.firstSkillTimeCD.StartCoolDown();
        }
    }
}
