/*
 * One switch in a chain that must be pressed in sequence, each linked to the one before it. A
 * correct press locks the switch down, and the last switch opens the doors. A press out of order
 * resets every switch back to the first, and the first one notifies the receiver.
 */
using UnityEngine;

public class OrderSwitch : BaseSwitch
{
    public OrderSwitch previousSwitch;

    public bool isLastOne;

    public GameObject wrongOrderReceiver;

    protected bool rightOrder;

    void Start()
    {
        oneOff = true;
    }

    /// <summary>
    /// The reset walks back along previousSwitch links. Each switch is reactivated and allowed to
    /// rise again.
    /// </summary>
    public void OnWrongOrder()
    {
        active = true;
        rightOrder = false;
        if (previousSwitch != null)
        {
            previousSwitch.OnWrongOrder();
        }
        else
        {
            print("wrong");

            if (wrongOrderReceiver != null)
            {
                // SendMessage calls OnWrongOrder by name and does not fail if no component handles
                // it.
                wrongOrderReceiver.SendMessage("OnWrongOrder", SendMessageOptions.DontRequireReceiver);
            }
        }

        PressDownForever = false;
    }

    public override void OnPressed()
    {
        // A press is correct when it is the first switch or the previous switch was already
        // pressed correctly. For example, with A before B before C, pressing C right after A
        // resets both B and A.
        if (previousSwitch == null || previousSwitch.rightOrder)
        {
            rightOrder = true;
            PressDownForever = true;
            active = false;

            if (isLastOne)
            {
                OpenDoor();
            }
            PlayAudio();
        }
        else
        {
            OnWrongOrder();
        }
    }

    public override void OnUnpressed()
    {
    }

    void PlayAudio()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
