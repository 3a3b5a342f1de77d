/*
 * A door that cycles between open and closed on timers, with an effect started on opening and
 * stopped on closing. The cycle runs through Invoke calls rather than Update.
 */
using UnityEngine;

public class Nails : Door
{
    public float openInterval = 2f;

    public float closeInterval = 2f;

    public float delayTime;

    public BaseFX baseFX;

    public bool startOnAwake = true;

    protected override void Start()
    {
        base.Start();
        if (startOnAwake)
        {
            StartLoop();
        }
    }

    public void StartLoop()
    {
        Invoke("InvokeLoop", delayTime);
    }

    /// <summary>
    /// A new call is scheduled only when the door is fully open or closed. For example, with
    /// openInterval 2 and duration 1, the door opens over 1 s and then stays open for 1 s before
    /// closing.
    /// </summary>
    void InvokeLoop()
    {
        if (doorState == State.opened)
        {
            CloseDoor();
            baseFX.StopFX();
            Invoke("InvokeLoop", closeInterval);
        }
        else if (doorState == State.closed)
        {
            OpenDoor();
            baseFX.StartFX();
            Invoke("InvokeLoop", openInterval);
        }
    }
}
