/*
 * Opens a door once every listed transform has been destroyed or detached from its parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoChildrenSwitch : MonoBehaviour
{
    public List<Transform> gos;

    bool opened;

    public Door door;

    void Update()
    {
        if (opened)
            return;
        // A null entry counts as done, so an empty list or a list of destroyed objects opens the
        // door on the first frame.
        foreach (Transform go in gos)
        {
            if (go != null && go.parent != null)
                return;
        }
        opened = true;
        door.OpenDoor();
    }
}
