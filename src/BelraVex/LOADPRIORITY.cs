namespace BelraVex
{
    /// <summary>
    /// Load priority of an asset or bundle request; a higher value is served first.
    /// </summary>
    public enum LOADPRIORITY
    {
        LOW = 0,
        NORMAL = 1,
        HIGH = 2,
        HIGHEST = 3,
    }
}
