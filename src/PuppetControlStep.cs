/*
 * A tutorial step in which swiping up makes the player's `PuppetTank` take control of
 * `targetTank`. The control has no time limit because `PositiveInfinity` is passed as the
 * duration.
 */
using UnityEngine;

public class PuppetControlStep : AdvanceTeachStep
{
    public BaseTankBody targetTank;
    public override void OnSwipe(GestureDirection gd)
    {
        base.OnSwipe(gd);

        if (gd == GestureDirection.SwipeUp)
        {
            PuppetTank puppetTank = TankWorldBase.GetPlayerTank().GetComponent<PuppetTank>();
            // `targetTank` must be assigned; the control lasts until something else ends it.
            puppetTank.puppetController.StartPuppetControl(targetTank, float.PositiveInfinity);
        }
    }
}
