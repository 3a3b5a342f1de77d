/*
 * A one-shot plate: the first press opens its doors and the switch stays down from then on.
 */
using UnityEngine;

public class Switch : BaseSwitch
{
    void Start()
    {
        // Setting oneOff makes OpenDoor lock the mesh down and deactivate the switch.
        oneOff = true;
    }


    public override void OnPressed()
    {
        OpenDoor();
        active = false;
    }

    public override void OnUnpressed()
    {
    }
}
