// Stand-in for UnityEngine.Random (engine random numbers). Repeatable: on first use it is seeded
// from the environment variable GAME_RANDOM_SEED when set, else with 0, and again after
// EngineHost.Reset; Random.InitState reseeds.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng;

        static Random() { EngineHost.Resetting += () => s_Rng = null; }

        static System.Random Rng
        {
            get
            {
                if (s_Rng == null)
                {
                    int seed;
                    string env = Environment.GetEnvironmentVariable("GAME_RANDOM_SEED");
                    if (string.IsNullOrEmpty(env) || !int.TryParse(env.Trim(), out seed)) seed = 0;
                    s_Rng = new System.Random(seed);
                }
                return s_Rng;
            }
        }

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value { get { return (float)(Rng.Next(0, 16777217) / 16777216.0); } }

        /// <summary>A float in [minInclusive, maxInclusive].</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        /// <summary>An int in [minInclusive, maxExclusive); min when the range is empty.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return Rng.Next(minInclusive, maxExclusive);
        }
    }
}
