// Stand-in for the engine's random numbers (stubs/, see README): one shared generator, re-seedable.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // 0 to 1 (the float rounding can give 1).
        public static float value => (float)rng.NextDouble();

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // max is excluded; min when max <= min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        // Uniform over the unit disc.
        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * 2f * MathF.PI;
                float r = MathF.Sqrt(value);
                return new Vector2(r * MathF.Cos(angle), r * MathF.Sin(angle));
            }
        }

        public static Color ColorHSV()
        {
            return new Color(value, value, value, 1f);
        }
    }
}
