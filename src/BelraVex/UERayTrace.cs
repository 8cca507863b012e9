using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A ray trace request (ray, length) and its result.
    /// </summary>
    public class UERayTrace
    {
        public Ray ray;
        public float traceDist;
        public UETraceRt traceRt = new UETraceRt();
    }
}
