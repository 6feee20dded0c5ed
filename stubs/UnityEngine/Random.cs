// Stand-in for UnityEngine's Random: a seeded System.Random; its state (seed and number of
// draws) can be read, saved as JSON and restored.
using System;

namespace UnityEngine
{
    public static class Random
    {
        [Serializable]
        public struct State
        {
            [SerializeField] internal int seed;
            [SerializeField] internal long draws;
        }

        private static int currentSeed = Environment.TickCount;
        private static long draws;
        /// <summary>
        /// Draws come from System.Random, so a given seed yields a different sequence of numbers
        /// than Unity's xorshift-based generator.
        /// </summary>
        private static System.Random generator = new System.Random(currentSeed);

        public static void InitState(int seed)
        {
            currentSeed = seed;
            draws = 0;
            generator = new System.Random(seed);
        }

        public static int seed
        {
            get { return currentSeed; }
            set { InitState(value); }
        }

        public static State state
        {
            get
            {
                State s = new State();
                s.seed = currentSeed;
                s.draws = draws;
                return s;
            }
            set
            {
                InitState(value.seed);
                for (long i = 0; i < value.draws; i++)
                {
                    Next();
                }
            }
        }

        private static double Next()
        {
            draws++;
            return generator.NextDouble();
        }

        // The max is exclusive; when max <= min the min is returned, as Unity does.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                Next();
                return min;
            }
            return min + (int)(Next() * ((long)max - min));
        }

        // The max is inclusive.
        public static float Range(float min, float max)
        {
            double t = Math.Min(1.0, Next() * (1.0 + 1e-7));
            return (float)(min + (max - min) * t);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3((float)(Next() * 2 - 1), (float)(Next() * 2 - 1), (float)(Next() * 2 - 1));
                    if (v.x * v.x + v.y * v.y + v.z * v.z <= 1f)
                    {
                        return v;
                    }
                }
            }
        }
    }
}
