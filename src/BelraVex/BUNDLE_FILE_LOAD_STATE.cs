namespace BelraVex
{
    /// <summary>
    /// State of loading the bundle map file (UEDLCMan).
    /// </summary>
    public enum BUNDLE_FILE_LOAD_STATE
    {
        BEGIN = 0,
        LOADING = 1,
        FAILED = 2,
        FINISHED = 3,
        END = 4,
    }
}
