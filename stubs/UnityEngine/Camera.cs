// Stand-in for the Unity engine: Screen (size) and Camera (projection from its pose, field of view and the screen).
namespace UnityEngine
{
    public static class Screen
    {
        static int w = 1280, h = 720;

        static Screen() { Host.reset += () => { w = 1280; h = 720; }; }

        public static int width { get { return w; } }
        public static int height { get { return h; } }

        // Also the test side's way to set the screen size.
        public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public int cullingMask = -1;
        /// <summary>
        /// Depth has no effect here; Unity renders its cameras in order of depth.
        /// </summary>
        public float depth;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// This property is read-only here; in Unity aspect can also be set, which overrides this
        /// ratio.
        /// </summary>
        public float aspect { get { return (rect.width * Screen.width) / (rect.height * Screen.height); } }

        // Half extents of the view at distance z from the camera.
        Vector2 HalfView(float z)
        {
            float hh = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(hh * aspect, hh);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfView(local.z);
            return new Vector3(0.5f + 0.5f * local.x / half.x, 0.5f + 0.5f * local.y / half.y, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfView(position.z);
            Vector3 local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewport(position));
        }

        Vector3 ScreenToViewport(Vector3 p)
        {
            return new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, p.z);
        }

        // The ray starts on the near plane and goes through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewport(position);
            v.z = nearClipPlane;
            Vector3 start = ViewportToWorldPoint(v);
            return new Ray(start, orthographic ? transform.forward : start - transform.position);
        }
    }
}
