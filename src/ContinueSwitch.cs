/*
 * Holding the plate moves the doors open, and stepping off halts them where they are. Repeated
 * presses therefore advance the doors step by step.
 */
using UnityEngine;

public class ContinueSwitch : BaseSwitch
{
    public override void OnPressed()
    {
        OpenDoor();
    }

    public override void OnUnpressed()
    {
        StopDoor();
    }
}
