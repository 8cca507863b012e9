namespace BelraVex
{
    /// <summary>
    /// Whether an asset is loaded at once or over frames.
    /// </summary>
    public enum LOAD_ASYNC
    {
        SYNC = 0,
        ASYNC = 1,
    }
}
