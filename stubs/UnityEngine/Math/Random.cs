// Stand-in for UnityEngine.Random: a seeded, deterministic generator; Range(int, int) excludes max, Range(float, float)
// includes it. InitState re-seeds it (the host calls it on reset).
namespace UnityEngine
{
    public static class Random
    {
        public const int DefaultSeed = 12345;

        /// <summary>
        /// Fixed start seed, unlike Unity, whose start-up seed varies between runs.
        /// </summary>
        private static System.Random generator = new System.Random(DefaultSeed);

        static Random()
        {
            Host.ResetHooks += () => InitState(DefaultSeed);
        }

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float value => (float)(generator.Next() / (double)(int.MaxValue - 1));

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                return generator.Next(minInclusive, maxExclusive);
            }
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            return minInclusive - generator.Next(0, minInclusive - maxExclusive);
        }
    }
}
