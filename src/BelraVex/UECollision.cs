using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Collision queries of the game against the scene (ground and buildings).
    /// </summary>
    public static class UECollision
    {
        /// <summary>
        /// Traces a ray of length dist against the layers of mask.
        /// </summary>
        public static bool RayTrace(Vector3 origin, Vector3 dir, float dist, out UETraceRt trace, int mask)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Moves an object along the ground for the given time and speed.
        /// </summary>
        public static void ObjectGroundMove(GNETSKILL.ObjectMoveCD param)
        {
            throw new System.NotImplementedException();
        }
    }
}
