using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One pooled object: taken (BUSY) or waiting (IDLE); an idle one is destroyed once it has
    /// waited MAXLEFTTIME seconds, and then marked DEL for its map to drop.
    /// </summary>
    public class UEPoolResInfo
    {
        public const float MAXLEFTTIME = 60.0f;

        public UEPoolResInfo(object res)
        {
            ResObj = res;
            HashCode = res != null ? res.GetHashCode() : 0;
            Status = PoolObjStatus.IDLE;
            DestroyTime = MAXLEFTTIME;
        }

        public object ResObj { get; private set; }

        public long HashCode { get; private set; }

        public PoolObjStatus Status { get; set; }

        /// <summary>
        /// Seconds an idle object still waits before it is destroyed.
        /// </summary>
        public float DestroyTime { get; set; }

        public void Update()
        {
            if (Status != PoolObjStatus.IDLE)
            {
                return;
            }
            DestroyTime -= Time.deltaTime;
            if (DestroyTime <= 0.0f)
            {
                Release();
            }
        }

        /// <summary>
        /// Destroys the object and marks the entry DEL.
        /// </summary>
        public void Release()
        {
            UnityEngine.Object obj = ResObj as UnityEngine.Object;
            if (obj != null)
            {
                UnityEngine.Object.Destroy(obj);
            }
            ResObj = null;
            DestroyTime = 0.0f;
            Status = PoolObjStatus.DEL;
        }
    }
}
