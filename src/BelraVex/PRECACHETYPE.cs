namespace BelraVex
{
    /// <summary>
    /// Whether entering a scene waits for a pre-cached item (BLOCK) or not (UNBLOCK).
    /// </summary>
    public enum PRECACHETYPE
    {
        BLOCK = 0,
        UNBLOCK = 1,
    }
}
