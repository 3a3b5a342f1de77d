// Stand-in for the Unity engine: renderers, lights, quality/render settings, immediate GUI (buttons answer the mouse), cursor (state only; nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        int materialOwner;

        // As in Unity: the first use gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (materialOwner != GetInstanceID())
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    materialOwner = GetInstanceID();
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; materialOwner = GetInstanceID(); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public static class QualitySettings
    {
        public static float shadowDistance;
        public static int shadowCascades;
        static int level;

        static QualitySettings() { Clear(); Host.reset += Clear; }

        static void Clear() { level = 5; shadowDistance = 150; shadowCascades = 4; }

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, 5); }
    }

    public static class RenderSettings
    {
        public static float ambientIntensity;

        static RenderSettings() { Clear(); Host.reset += Clear; }

        static void Clear() { ambientIntensity = 1; }
    }

    public static class Cursor
    {
        public static bool visible;

        static Cursor() { Clear(); Host.reset += Clear; }

        static void Clear() { visible = true; }
    }

    public static class GUI
    {
        // True in the frame the left mouse button is released over the button; GUI measures y from the top.
        public static bool Button(Rect position, string text)
        {
            Vector3 m = Input.mousePosition;
            float y = Screen.height - m.y;
            return Input.GetMouseButtonUp(0) && m.x >= position.x && m.x < position.x + position.width && y >= position.yMin && y < position.yMax;
        }

        public static void DrawTexture(Rect position, Texture image) { }
    }
}
