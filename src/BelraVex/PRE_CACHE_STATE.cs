namespace BelraVex
{
    /// <summary>
    /// State of a scene pre-cache item (UEScnPreCacheMan).
    /// </summary>
    public enum PRE_CACHE_STATE
    {
        INIT_DATA = 0,
        LOADING = 1,
        LOADED = 2,
        FAILED = 3,
    }
}
