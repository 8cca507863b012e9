using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Real (unscaled) time of the engine layer: seconds since start and the real time the last
    /// frame took.
    /// </summary>
    public class UERealTime
    {
        float mLastTime = -1.0f;

        public float RealTime
        {
            get { return Time.realtimeSinceStartup; }
        }

        public float DeltaTime { get; private set; }

        internal void Tick()
        {
            float now = Time.realtimeSinceStartup;
            DeltaTime = mLastTime < 0.0f ? 0.0f : now - mLastTime;
            mLastTime = now;
        }
    }
}
