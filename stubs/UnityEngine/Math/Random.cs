// Stand-in for the Unity engine: Random, written from the scripts' calls (no Unity code).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random(Environment.TickCount);

        // Uniform in [0, 1], both ends included, as Unity's.
        public static float value { get { return generator.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }
    }
}
