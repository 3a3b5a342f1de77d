/*
 * A door that opens by turning on a Spinner component instead of moving between marker poses.
 * Closing and stopping both turn the spinner off.
 */
using UnityEngine;

public class RotateDoor : Door
{
    public Spinner spinner;

    /// <summary>
    /// base.Start is not called, so the door is never snapped to a marker pose and never opened at
    /// start.
    /// </summary>
    protected override void Start()
    {
        if (rigidBody != null)
        {
            hasRigidbody = true;
        }
    }

    public override void OpenDoor()
    {
        PlayAudio();
        spinner.enabled = true;
    }

    public override void CloseDoor()
    {
        spinner.enabled = false;
    }

    public override void StopDoor()
    {
        spinner.enabled = false;
    }
}
