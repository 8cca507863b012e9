using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Axis-aligned box given by its smallest and largest corners.
    /// </summary>
    public class AABB
    {
        public Vector3 Mins;
        public Vector3 Maxs;
    }
}
