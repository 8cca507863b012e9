using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Collision of the scene: rays against the convex shapes of dynamic models.
    /// </summary>
    public class UECollisionMan
    {
        /// <summary>
        /// Traces start..start+delta against a model's convex data; the hit goes into
        /// traceInfo.traceRt.
        /// </summary>
        public bool RayTrace(Vector3 start, Vector3 delta, UERayTrace traceInfo, UEDynCollideData collide)
        {
            throw new System.NotImplementedException();
        }
    }
}
