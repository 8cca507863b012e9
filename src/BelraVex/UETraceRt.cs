using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Result of a ray trace: distance and point of the hit, and what was hit.
    /// </summary>
    public class UETraceRt
    {
        public float hitDist;
        public Vector3 hitPos;
        public uint hitEntity;
        public long objectID;
    }
}
