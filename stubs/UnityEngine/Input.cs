// Stand-in for the Unity engine: Input (mouse, touches and axes, set by the caller of the frame loop).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static readonly bool[] held = new bool[3], wasHeld = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector3 mouse;

        static Input()
        {
            Host.reset += Clear;
            Host.frameEnd += EndFrame;
        }

        // Test side: the touches of this frame. At frame end Began/Moved become Stationary
        // (delta cleared) and Ended/Canceled ones are gone.
        public static void SetTouches(params Touch[] touches) { current = (Touch[])touches.Clone(); }

        // Test side: mouse position and button state; Down/Up follow from the change since last frame.
        public static void SetMouse(Vector3 position) { mouse = position; }
        public static void SetMouseButton(int button, bool pressed) { held[button] = pressed; }

        // Test side: an axis value; axes named "Mouse …" are per-frame deltas and clear at frame end.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return held[button] && !wasHeld[button]; }
        public static bool GetMouseButtonUp(int button) { return !held[button] && wasHeld[button]; }

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Touch GetTouch(int index) { return current[index]; }

        static void EndFrame()
        {
            for (int i = 0; i < held.Length; i++) wasHeld[i] = held[i];
            List<Touch> left = new List<Touch>();
            foreach (Touch t in current)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                Touch s = t;
                s.phase = TouchPhase.Stationary;
                s.deltaPosition = Vector2.zero;
                left.Add(s);
            }
            current = left.ToArray();
            List<string> mouseAxes = new List<string>();
            foreach (string k in axes.Keys) if (k.StartsWith("Mouse")) mouseAxes.Add(k);
            foreach (string k in mouseAxes) axes.Remove(k);
        }

        static void Clear()
        {
            current = new Touch[0];
            for (int i = 0; i < held.Length; i++) { held[i] = false; wasHeld[i] = false; }
            axes.Clear();
            mouse = Vector3.zero;
        }
    }
}
