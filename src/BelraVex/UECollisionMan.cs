using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Collision of the scene: rays against the convex shapes of dynamic models.
    /// </summary>
    public class UECollisionMan
    {
        /// <summary>
        /// True once the map's collision data (ground and building shapes) has been read; until
        /// then nothing in the scene blocks or is hit.
        /// </summary>
        public bool HasSceneData { get; private set; }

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
