// Stand-in for Unity's Random: a seeded System.Random; Range(int, int) excludes max, Range(float, float) includes it.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static Random() { Engine.OnReset += ResetState; }

        static System.Random rng = new System.Random();

        /// <summary>Seeds the generator, so a test gets the same sequence each run.</summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>Called by Engine.Reset: an unseeded generator again.</summary>
        internal static void ResetState() { rng = new System.Random(); }

        /// <summary>A float in [0, 1].</summary>
        public static float value => (float)(rng.Next(0, 0x1000001) / (double)0x1000000);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return minInclusive + (int)(rng.NextDouble() * ((long)maxExclusive - minInclusive));
            return maxExclusive + 1 + (int)(rng.NextDouble() * ((long)minInclusive - maxExclusive)); // reversed bounds: (max, min]
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
