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
        public static bool RayTrace(Vector3 origin, Vector3 dir, float dist, out UETraceRt trace, uint mask)
        {
            trace = new UETraceRt();
            // Without the map's collision data there is nothing to hit.
            if (BelraVexRoot.Scene == null || !BelraVexRoot.Scene.CollisioinMan.HasSceneData)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Moves an object along the ground for the given time and speed.
        /// </summary>
        public static void ObjectGroundMove(GNETSKILL.ObjectMoveCD param)
        {
            // Without the map's collision data there is no ground to follow: the object moves
            // straight along its direction.
            if (BelraVexRoot.Scene == null || !BelraVexRoot.Scene.CollisioinMan.HasSceneData)
            {
                param.Pos = param.Pos + param.Dir * (param.Velocity * param.TimeSec);
                return;
            }
            throw new System.NotImplementedException();
        }
    }
}
