/*
 * A pair of one-off plates: the doors of both open only when both switches are held at the same
 * moment, and each switch then stays locked down.
 */
using UnityEngine;

public class LinkedSwitch : BaseSwitch
{
    public LinkedSwitch anotherSwitch;

    bool opened;

    void Start()
    {
        // Setting oneOff makes each OpenDoor call below lock that switch down.
        oneOff = true;
    }

    protected override void Update()
    {
        base.Update();
        // The opened flag stops this switch from opening the doors twice. The other switch runs
        // the same check in its own Update.
        if (!opened && Pressed && anotherSwitch != null && anotherSwitch.Pressed)
        {
            opened = true;
            OpenDoor();
            anotherSwitch.OpenDoor();
        }
    }

    public override void OnPressed()
    {
    }

    public override void OnUnpressed()
    {
    }
}
