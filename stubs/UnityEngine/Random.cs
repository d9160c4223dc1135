// Stand-in for the Unity engine: Random (UnityEngine.Random, backed by System.Random)
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // max is excluded; an empty range gives min.
        public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }

        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static float value { get { return rng.Next(0x1000001) / 16777216f; } }
    }
}
