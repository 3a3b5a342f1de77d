/*
 * The doors stay open only while the plate is held and close again on release.
 */
using UnityEngine;

public class HoldSwitch : BaseSwitch
{
    public override void OnPressed()
    {
        OpenDoor();
    }

    public override void OnUnpressed()
    {
        CloseDoor();
    }
}
