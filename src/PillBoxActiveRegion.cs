/*
 * Keeps the pillboxes under one root disabled until the player first enters. It then enables them
 * and, a second later, disables the pillboxes under a second root.
 */
using UnityEngine;

public class PillBoxActiveRegion : PlayerTankEnterDetector
{
    public Transform pillBoxRoot;

    public Transform disablePillBoxRoot;

    bool entered;

    /// <summary>
    /// The region's renderer is hidden, and the pillboxes start disabled so they neither count down
    /// their delay nor fire.
    /// </summary>
    void Start()
    {
        GetComponent<Renderer>().enabled = false;
        if (pillBoxRoot != null)
        {
            PillBox[] pillBoxes = pillBoxRoot.GetComponentsInChildren<PillBox>();

            foreach (PillBox pb in pillBoxes)
            {
                pb.enabled = false;
            }
        }
    }

    protected override void OnPlayerTankEnter(SkillTankBody playerTankBody)
    {
        // The entered flag makes the activation run only on the first entry.
        if (!entered)
        {
            entered = true;
        }
        else
        {
            return;
        }

        if (pillBoxRoot != null)
        {
            PillBox[] pillBoxes = pillBoxRoot.GetComponentsInChildren<PillBox>();

            foreach (PillBox pb in pillBoxes)
            {
                pb.enabled = true;
            }
        }
        // The one-second delay is called by method name through Invoke.
        Invoke("InvokeDisablePillBoxes", 1f);

    }

    void InvokeDisablePillBoxes()
    {
        if (disablePillBoxRoot == null)
            return;

        PillBox[] pillBoxes = disablePillBoxRoot.GetComponentsInChildren<PillBox>();

        foreach (PillBox pb in pillBoxes)
        {
            pb.enabled = false;
        }
    }
}
