namespace BelraVex
{
    /// <summary>
    /// Reference state of a loaded bundle (UEBundle).
    /// </summary>
    public enum BUNDLE_QUOTE_STATE
    {
        NONE = 0,
        LOADED = 1,
        QUOTE = 2,
        FREE = 3,
    }
}
