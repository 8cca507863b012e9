namespace BelraVex
{
    /// <summary>
    /// State of a DLC file load (UEDLCFileMan).
    /// </summary>
    public enum DLCFILE_STATE
    {
        BEGIN = 0,
        LOADING = 1,
        FINISHED = 2,
    }
}
