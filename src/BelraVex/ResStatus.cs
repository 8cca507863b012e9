namespace BelraVex
{
    /// <summary>
    /// Load state of an entity's resource.
    /// </summary>
    public enum ResStatus
    {
        NONE = 0,
        LOADING = 1,
        OK = 2,
        FAILED = 3,
    }
}
