/*
 * Clips a segment against an axis-aligned box one axis at a time and reports where and through
 * which face it enters.
 */
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Intersection tests.
    /// </summary>
    public static class UECollisionUtil
    {
        /// <summary>
        /// Segment start..start+delta against a box (slab test). On a hit, fraction is where along
        /// the segment it enters (0..1), hitPos the point and normal the face's normal.
        /// </summary>
        public static bool RayToAABB3(Vector3 start, Vector3 delta, Vector3 mins, Vector3 maxs, out Vector3 hitPos, out float fraction, out Vector3 normal)
        {
            hitPos = Vector3.zero;
            normal = Vector3.zero;
            fraction = 0.0f;
            // Segment parameters inside every slab seen so far, starting as the whole segment
            // 0..1.
            float tmin = 0.0f;
            float tmax = 1.0f;
            int hitAxis = -1;
            float hitSign = 0.0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float s = start[axis];
                float d = delta[axis];
                float lo = mins[axis];
                float hi = maxs[axis];
                // The segment runs parallel to this slab, so it misses unless its start already
                // lies between the planes.
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (s < lo || s > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - s) / d;
                float t2 = (hi - s) / d;
                // Example: start x=-2, delta x=4, box -1..1 gives t1=0.25, entering the low face
                // with normal -1; a negative delta swaps them and enters the high face, +1.
                float sign = -1.0f;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                    sign = 1.0f;
                }
                // Only a later entry moves tmin, so hitAxis is the last face crossed.
                if (t1 > tmin)
                {
                    tmin = t1;
                    hitAxis = axis;
                    hitSign = sign;
                }
                if (t2 < tmax)
                {
                    tmax = t2;
                }
                if (tmin > tmax)
                {
                    return false;
                }
            }
            fraction = tmin;
            hitPos = start + delta * tmin;
            // A start inside the box keeps hitAxis -1: fraction 0, hitPos start, zero normal.
            if (hitAxis >= 0)
            {
                normal[hitAxis] = hitSign;
            }
            return true;
        }
    }
}
