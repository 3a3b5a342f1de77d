// Stand-in for the EasyTouch plug-in: turns the engine's touches (or the mouse as finger 0) into gesture events.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only fingerIndex and position are filled, while EasyTouch's Gesture also carries data such as
/// deltaPosition, swipe direction and pickedObject.
/// </summary>
public class Gesture
{
    public int fingerIndex;
    public Vector2 position;
}

public class EasyTouch : MonoBehaviour
{
    public delegate void GestureHandler(Gesture gesture);
    /// <summary>
    /// Only these six events exist, and EasyTouch's drag, pinch and twist events are never raised.
    /// </summary>
    public static event GestureHandler On_TouchStart, On_TouchDown, On_TouchUp, On_SimpleTap, On_DoubleTap, On_SwipeEnd;
    public static EasyTouch instance;

    const float tapTime = 0.5f, doubleTapTime = 0.4f, moveTolerance = 20f;

    class Track { public Vector2 start; public float time; }

    bool enable = true;
    float clock, pendingTapTime;
    Gesture pendingTap;
    Dictionary<int, Track> tracks;

    public static void SetEnabled(bool enable)
    {
        if (instance != null) instance.enable = enable;
    }

    void Awake()
    {
        if (instance == null) instance = this;
        tracks = new Dictionary<int, Track>();
    }

    void Update()
    {
        clock += Time.unscaledDeltaTime;
        if (instance == null) instance = this;
        if (instance != this) return;
        if (!enable)
        {
            tracks.Clear();
            pendingTap = null;
            return;
        }
        FlushTap();
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                Step(t.fingerId, t.position, t.phase == TouchPhase.Began, t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            }
        }
        else if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            Step(0, Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0));
        }
    }

    void Step(int finger, Vector2 position, bool began, bool ended)
    {
        Track track;
        if (began)
        {
            tracks[finger] = new Track { start = position, time = clock };
            Raise(On_TouchStart, finger, position);
        }
        if (!tracks.TryGetValue(finger, out track)) return;
        if (!ended)
        {
            if (!began) Raise(On_TouchDown, finger, position);
            return;
        }
        tracks.Remove(finger);
        if (Vector2.Distance(position, track.start) > moveTolerance)
        {
            Raise(On_SwipeEnd, finger, position);
        }
        else if (clock - track.time <= tapTime)
        {
            if (pendingTap != null)
            {
                pendingTap = null;
                Raise(On_DoubleTap, finger, position);
            }
            else
            {
                pendingTap = new Gesture { fingerIndex = finger, position = position };
                pendingTapTime = clock;
            }
        }
        Raise(On_TouchUp, finger, position);
    }

    // A tap becomes a simple tap when no second tap has ended within doubleTapTime.
    void FlushTap()
    {
        if (pendingTap == null || clock - pendingTapTime <= doubleTapTime) return;
        Gesture g = pendingTap;
        pendingTap = null;
        if (On_SimpleTap != null) On_SimpleTap(g);
    }

    static void Raise(GestureHandler handler, int finger, Vector2 position)
    {
        if (handler != null) handler(new Gesture { fingerIndex = finger, position = position });
    }
}
