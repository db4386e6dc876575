// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float wrappers over System.Math, plus clamping and Repeat. Random draws from one
    /// System.Random shared by all calls, and its integer Range returns min whenever max is not
    /// above min.
    /// </summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int v) { return Math.Abs(v); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Floor(float f) { return (float)Math.Floor(f); }

        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }

        public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0, length); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
        public static float Range(float min, float max)
        {
            // Unity's float range includes max.
            return min + (float)(rng.Next(0x1000001) / (double)0x1000000) * (max - min);
        }
    }
}
