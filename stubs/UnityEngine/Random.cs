// Stand-in for the Unity engine: Random (pseudo-random numbers).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static float value { get { return (float)rng.Next(0, 0x1000001) / 0x1000000; } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }
}
