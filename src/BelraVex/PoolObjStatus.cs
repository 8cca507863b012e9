namespace BelraVex
{
    /// <summary>
    /// State of a pooled object: free to take, taken, or to be removed.
    /// </summary>
    public enum PoolObjStatus
    {
        IDLE = 0,
        BUSY = 1,
        DEL = 2,
    }
}
