/*
 * A door that eases between two marker poses, openTrans and closeTrans, over duration seconds.
 * OpenDoor and CloseDoor record the current pose and the start time. Update (no rigidbody) or
 * FixedUpdate (with rigidbody) then interpolates toward the target each step and settles the state
 * when time runs out. StopDoor freezes the door mid-way.
 */
using UnityEngine;

public class Door : TankWorldBase
{
    /// <summary>
    /// The declared order matters: the code treats values above stopped as moving and values up to
    /// stopped as at rest.
    /// </summary>
    public enum State
    {
        closed,
        opened,
        stopped,
        opening,
        closing,
    }

    public Transform openTrans;

    public Transform closeTrans;

    public State doorState;

    /// <summary>
    /// This field is not read or written in the code shown.
    /// </summary>
    bool active;

    public float duration = 1f;

    protected bool hasRigidbody;

    Vector3 cPos;

    Quaternion cRot;

    Vector3 cScale;

    Transform targetTransform;

    float startTime;

    public bool openDoorAtStart;

    protected virtual void Start()
    {
        // rigidBody comes from the base class. Its presence decides which update loop moves the
        // door.
        if (rigidBody != null)
        {
            hasRigidbody = true;
        }
        // A door that starts opened or closed snaps to that marker's pose. Any other initial state
        // keeps its placed pose.
        if (doorState == State.opened)
        {
            transform.position = openTrans.position;
            transform.rotation = openTrans.rotation;
            transform.localScale = openTrans.localScale;
        }
        else if (doorState == State.closed)
        {
            transform.position = closeTrans.position;
            transform.rotation = closeTrans.rotation;
            transform.localScale = closeTrans.localScale;
        }
        if (openDoorAtStart)
        {
            OpenDoor();
        }
    }

    protected virtual void Update()
    {
        // This is the moving case without a rigidbody. Position, rotation and scale are all set
        // directly every frame.
        if (doorState > State.stopped && !hasRigidbody)
        {
            // Progress is elapsed time over duration. For example, with duration 2, 0.5 s after
            // the move began the progress is 0.25. Past the end the value goes above 1, Lerp
            // clamps it, and the state settles below.
            float curIntrp = (Time.time - startTime) / duration;
            float easedCurIntrp = SmoothLerp01(curIntrp);
            Vector3 newPos = Vector3.Lerp(cPos, targetTransform.position, easedCurIntrp);
            Quaternion newRot = Quaternion.Lerp(cRot, targetTransform.rotation, easedCurIntrp);
            Vector3 newScale = Vector3.Lerp(cScale, targetTransform.localScale, easedCurIntrp);
            transform.position = newPos;
            transform.rotation = newRot;
            transform.localScale = newScale;
            if (curIntrp >= 1)
            {
                if (doorState == State.opening)
                {
                    doorState = State.opened;
                }
                else if (doorState == State.closing)
                {
                    doorState = State.closed;
                }
            }
        }
    }

    void FixedUpdate()
    {
        // With a rigidbody the move goes through MovePosition and MoveRotation during the physics
        // step. Scale is not animated in this path.
        if (doorState > State.stopped && hasRigidbody)
        {
            float curIntrp = (Time.time - startTime) / duration;
            float easedCurIntrp = SmoothLerp01(curIntrp);
            Vector3 newPos = Vector3.Lerp(cPos, targetTransform.position, easedCurIntrp);
            Quaternion newRot = Quaternion.Lerp(cRot, targetTransform.rotation, easedCurIntrp);
            rigidBody.MovePosition(newPos);
            rigidBody.MoveRotation(newRot);
            if (curIntrp >= 1)
            {
                if (doorState == State.opening)
                {
                    doorState = State.opened;
                }
                else if (doorState == State.closing)
                {
                    doorState = State.closed;
                }
            }
        }
    }

    /// <summary>
    /// The start is the current pose, so opening from halfway or from a stopped door eases from
    /// where the door stands over the full duration. Only a door that is already opened ignores the
    /// call.
    /// </summary>
    public virtual void OpenDoor()
    {
        if (doorState == State.opened)
            return;
        doorState = State.opening;
        cPos = transform.position;
        cRot = transform.rotation;
        cScale = transform.localScale;
        targetTransform = openTrans;
        startTime = Time.time;
        PlayAudio();
    }
    public virtual void CloseDoor()
    {
        if (doorState == State.closed)
            return;
        doorState = State.closing;
        cPos = transform.position;
        cRot = transform.rotation;
        cScale = transform.localScale;
        targetTransform = closeTrans;
        startTime = Time.time;
        PlayAudio();
    }
    public virtual void StopDoor()
    {
        // Only a moving door can stop. A stopped door keeps its current pose, because both update
        // loops skip it.
        if (doorState <= State.stopped)
            return;
        doorState = State.stopped;
    }

    protected void PlayAudio()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
