// Stand-in for Unity Standard Assets' Water component: holds the reflection settings the quality code sets.
namespace UnityStandardAssets.Water
{
    public class Water : UnityEngine.MonoBehaviour
    {
        public bool disableReflect;
        public int textureSize = 256;
        public UnityEngine.LayerMask reflectLayers = -1;
    }
}
