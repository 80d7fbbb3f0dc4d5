// Part of the plain stand-in for the Unity engine: Random, a System.Random with a fixed seed so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random sRandom = new System.Random(12345);

        /// <summary>Between 0 and 1, both included.</summary>
        public static float value
        {
            get { return (float)(sRandom.Next(0, 16777217) / 16777216.0); }
        }

        /// <summary>Between min and max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>Between min included and max excluded; min when max is not above min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return sRandom.Next(min, max);
        }
    }
}
