namespace BelraVex
{
    /// <summary>
    /// State of a bundle or file download/load (UEBundleLoading, UEDownLoading).
    /// </summary>
    public enum LoadState
    {
        None = 0,
        Wait = 1,
        Loading = 2,
        Done = 3,
        Dead = 4,
        Delete = 5,
    }
}
