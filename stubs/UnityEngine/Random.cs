// Stands in for the Unity engine: UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random sRandom = new System.Random();

        /// <summary>
        /// Reseeds a System.Random, so a given seed yields a different sequence here than Unity's
        /// own generator gives for the same seed.
        /// </summary>
        public static void InitState(int seed) { sRandom = new System.Random(seed); }

        // Inclusive of both ends, as Unity's float Range.
        public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }

        // Max exclusive, as Unity's int Range (returns min when max <= min).
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return sRandom.Next(min, max);
        }

        public static float value { get { return (float)sRandom.NextDouble(); } }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = Range(0f, Mathf.PI * 2f);
                float r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float a = Range(0f, Mathf.PI * 2f);
                float r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
            }
        }

        public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }

        public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
    }
}
