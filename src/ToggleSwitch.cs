/*
 * Each press alternately opens and closes the doors. Presses are ignored while any door is still
 * moving.
 */
using UnityEngine;

public class ToggleSwitch : BaseSwitch
{
    bool forward;

    public override void OnPressed()
    {
        // One moving door, in state opening or closing, is enough to ignore the press and leave
        // the direction unchanged.
        foreach (Door d in doors)
        {
            if (d.doorState > Door.State.stopped)
                return;
        }
        if (!forward)
        {
            OpenDoor();
        }
        else
        {
            CloseDoor();
        }
        forward = !forward;

    }
    public override void OnUnpressed()
    {
    }
}
