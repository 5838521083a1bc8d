// Stand-in for Unity's Mathf: float math helpers.
using System;

namespace UnityEngine
{
    public struct Mathf
    {
        public const float PI = 3.14159274f;
        public const float Infinity = float.PositiveInfinity;
        public const float Rad2Deg = 57.29578f;

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f, MidpointRounding.ToEven);
        }

        public static float Round(float f)
        {
            return (float)Math.Round(f, MidpointRounding.ToEven);
        }

        public static float MoveTowardsAngle(float current, float target, float maxDelta)
        {
            float t = target - current;
            float d = Clamp(t - (float)Math.Floor(t / 360f) * 360f, 0f, 360f);
            if (d > 180f)
            {
                d -= 360f;
            }
            return -maxDelta < d && d < maxDelta ? target : current + Math.Sign(d) * maxDelta;
        }
    }
}
