/*
 * After an initial delay, this door swings back and forth without end: it starts the opposite move
 * each time it comes to rest open or closed.
 */
using UnityEngine;

public class LoopDoor : Door
{
    public float delay;

    protected override void Update()
    {
        base.Update();
        // Each frame the delay counts down before looping starts. A stopped door is never
        // restarted.
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }
        if (doorState == State.closed)
        {
            OpenDoor();
        }
        else if (doorState == State.opened)
        {
            CloseDoor();
        }
    }
}
