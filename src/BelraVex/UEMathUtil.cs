using System;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Number helpers of the engine layer.
    /// </summary>
    public static class UEMathUtil
    {
        public const float FLOAT_EPSILON = 0.00001f;

        /// <summary>
        /// Adds offset and truncates toward zero; the default offset rounds half up.
        /// </summary>
        public static int FloatToInt(float value, float offset = 0.5f)
        {
            return (int)(value + offset);
        }

        public static int Ceil(float value)
        {
            return (int)Math.Ceiling(value);
        }

        public static void Clamp<T>(ref T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                value = min;
            }
            else if (value.CompareTo(max) > 0)
            {
                value = max;
            }
        }

        public static void ClampFloor<T>(ref T value, T min) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                value = min;
            }
        }

        /// <summary>
        /// A 16.16 fixed-point value as a float.
        /// </summary>
        public static float Fix16ToFloat(int value)
        {
            return value / 65536.0f;
        }

        /// <summary>
        /// Reads the bits of an Int32 as the float they store.
        /// </summary>
        public static float ConvertToFloat(int value)
        {
            return BitConverter.Int32BitsToSingle(value);
        }

        public static bool FloatEqual(float a, float b)
        {
            return Math.Abs(a - b) < FLOAT_EPSILON;
        }

        /// <summary>
        /// A box is invalid when any of its minimums lies above the matching maximum.
        /// </summary>
        public static bool IsAABBInvalide(AABB aabb)
        {
            if (aabb == null)
            {
                return true;
            }
            return aabb.Mins.x > aabb.Maxs.x || aabb.Mins.y > aabb.Maxs.y || aabb.Mins.z > aabb.Maxs.z;
        }

        public static float Magnitude(Vector3 v)
        {
            return v.magnitude;
        }

        /// <summary>
        /// Length on the horizontal plane (y ignored).
        /// </summary>
        public static float MagnitudeH(Vector3 v)
        {
            return (float)Math.Sqrt(v.x * v.x + v.z * v.z);
        }

        public static float SqrMagnitudeH(Vector3 v)
        {
            return v.x * v.x + v.z * v.z;
        }
    }
}
