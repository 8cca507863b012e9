// Stands in for the Unity engine: UnityEngine.Bounds (axis-aligned box).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        Vector3 mCenter;
        Vector3 mExtents;

        public Bounds(Vector3 center, Vector3 size)
        {
            mCenter = center;
            mExtents = size * 0.5f;
        }

        public Vector3 center { get { return mCenter; } set { mCenter = value; } }
        public Vector3 size { get { return mExtents * 2f; } set { mExtents = value * 0.5f; } }
        public Vector3 extents { get { return mExtents; } set { mExtents = value; } }
        public Vector3 min { get { return mCenter - mExtents; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return mCenter + mExtents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            mExtents = (max - min) * 0.5f;
            mCenter = min + mExtents;
        }

        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.center - bounds.extents);
            Encapsulate(bounds.center + bounds.extents);
        }
        public void Expand(float amount)
        {
            amount *= 0.5f;
            mExtents += new Vector3(amount, amount, amount);
        }
        public void Expand(Vector3 amount) { mExtents += amount * 0.5f; }

        public bool Contains(Vector3 p)
        {
            Vector3 mn = min, mx = max;
            return p.x >= mn.x && p.x <= mx.x && p.y >= mn.y && p.y <= mx.y && p.z >= mn.z && p.z <= mx.z;
        }

        public bool Intersects(Bounds b)
        {
            Vector3 mn = min, mx = max, bmn = b.min, bmx = b.max;
            return mn.x <= bmx.x && mx.x >= bmn.x && mn.y <= bmx.y && mx.y >= bmn.y && mn.z <= bmx.z && mx.z >= bmn.z;
        }

        public Vector3 ClosestPoint(Vector3 point) { return Vector3.Max(min, Vector3.Min(max, point)); }
        public float SqrDistance(Vector3 point) { return (ClosestPoint(point) - point).sqrMagnitude; }

        public bool IntersectRay(Ray ray)
        {
            float d;
            return IntersectRay(ray, out d);
        }

        // Slab test: distance along the ray to the box (0 when the origin is inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = 0f, tmax = float.MaxValue;
            Vector3 mn = min, mx = max, o = ray.origin, d = ray.direction;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < mn[i] || o[i] > mx[i])
                    {
                        distance = 0f;
                        return false;
                    }
                }
                else
                {
                    float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    tmin = Math.Max(tmin, t1);
                    tmax = Math.Min(tmax, t2);
                    if (tmin > tmax)
                    {
                        distance = 0f;
                        return false;
                    }
                }
            }
            distance = tmin;
            return true;
        }

        public static bool operator ==(Bounds lhs, Bounds rhs) { return lhs.center == rhs.center && lhs.extents == rhs.extents; }
        public static bool operator !=(Bounds lhs, Bounds rhs) { return !(lhs == rhs); }
        public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
        public bool Equals(Bounds o) { return mCenter.Equals(o.mCenter) && mExtents.Equals(o.mExtents); }
        public override int GetHashCode() { return mCenter.GetHashCode() ^ (mExtents.GetHashCode() << 2); }
        public override string ToString() { return "Center: " + mCenter + ", Extents: " + mExtents; }
    }
}
