// Stand-in for Unity Standard Assets' BlurOptimized image effect: holds the settings the camera and quality code set.
namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour
    {
        public float blurSize = 3f;
        public int downsample = 1, blurIterations = 2;
    }
}
