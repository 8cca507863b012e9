using UnityEngine;

namespace GNETSKILL
{
    /// <summary>
    /// A ground move step: from Pos along Dir at Velocity for TimeSec seconds, following the
    /// ground when TraceGnd is set; the mover writes the reached position back to Pos.
    /// </summary>
    public class ObjectMoveCD
    {
        public Vector3 Pos;
        public Vector3 Dir;
        public float Velocity;
        public float TimeSec;
        public bool TraceGnd;
    }
}
