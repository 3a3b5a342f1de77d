/*
 * Base for pressure plates: any rigidbody other than a tank shell inside the trigger holds the
 * switch down. The trigger callbacks only keep the set of pressing colliders. Update turns changes
 * in that set into the pressed flag, moves the mesh down or up by 0.25 units, and calls the
 * subclass's OnPressed or OnUnpressed once per change. The door helpers pass each call to every
 * linked Door. With oneOff set, OpenDoor locks the switch down and stops its updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseSwitch : TankWorldBase
{
    public Door[] doors;

    public Transform mesh;

    [NonSerialized]
    protected bool oneOff;

    /// <summary>
    /// This holds the colliders currently on the plate. Several colliders from one body count
    /// separately, so the plate is released only when all of them have left.
    /// </summary>
    List<Collider> pressColliders = new List<Collider>();

    bool pressed;

    /// <summary>
    /// When false, Update returns at once, which freezes the pressed state and stops edge
    /// callbacks.
    /// </summary>
    protected bool active = true;

    bool calledOnPress;

    bool calledOnUnpress;

    /// <summary>
    /// This tracks whether the mesh is currently lowered, so it moves by 0.25 units only once in
    /// each direction.
    /// </summary>
    bool settedDown;

    /// <summary>
    /// When true, the mesh is not raised on release, so it stays visibly pressed.
    /// </summary>
    bool pressDownForever;

    public bool Pressed
    {
        get
        {
            return pressed;
        }
    }

    public bool PressDownForever
    {
        get
        {
            return pressDownForever;
        }
        set
        {
            pressDownForever = value;
        }
    }

    protected virtual void Update()
    {
        if (!active)
            return;

        // Mesh movement follows the collider set, while the callback flags below follow pressed.
        // As a result, each press produces one OnPressed and each release one OnUnpressed.
        if (pressColliders.Count > 0 && !pressed)
        {
            pressed = true;
            SetMeshPressDown();
        }
        else if (pressColliders.Count == 0 && pressed)
        {
            pressed = false;
            SetMeshPressUp();
        }

        if (pressed && !calledOnPress)
        {
            calledOnPress = true;
            OnPressed();
        }
        else if (!pressed && calledOnPress)
        {
            calledOnPress = false;
            OnUnpressed();
        }

        // Colliders destroyed while on the plate compare equal to null and are dropped here.
        // Because this runs after the checks above, the release is seen the following frame.
        for (int i = pressColliders.Count - 1; i >= 0; i--)
        {
            if (pressColliders[i] == null)
                pressColliders.RemoveAt(i);
        }
    }

    void OnTriggerEnter(Collider c)
    {
        // Only colliders on a rigidbody count. Anything whose rigidbody carries a tank shell is
        // ignored, so shots cannot press the plate.
        if (c.attachedRigidbody != null && c.attachedRigidbody.GetComponentInChildren<BaseTankShell>() == null)
        {
            if (!pressColliders.Contains(c))
                pressColliders.Add(c);
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.attachedRigidbody != null && c.attachedRigidbody.GetComponentInChildren<BaseTankShell>() == null)
        {
            pressColliders.Remove(c);
        }
    }

    public abstract void OnPressed();

    public abstract void OnUnpressed();

    public void OpenDoor()
    {
        // A one-off switch locks down and deactivates before opening its doors, so it never calls
        // OnUnpressed again.
        if (oneOff)
        {
            pressDownForever = true;
            active = false;
        }
        foreach (Door door in doors)
        {
            door.OpenDoor();
        }
    }
    public void CloseDoor()
    {
        foreach (Door door in doors)
        {
            door.CloseDoor();
        }
    }
    public void StopDoor()
    {
        foreach (Door door in doors)
        {
            door.StopDoor();
        }
    }

    void SetMeshPressDown()
    {
        if (!settedDown)
        {
            // The mesh moves in world space by a fixed 0.25 units, whatever the plate's rotation.
            mesh.position = mesh.position - Vector3.up * 0.25f;
            settedDown = true;
        }

    }

    void SetMeshPressUp()
    {
        if (settedDown && !pressDownForever)
        {
            mesh.position = mesh.position + Vector3.up * 0.25f;
            settedDown = false;
        }
    }


}
