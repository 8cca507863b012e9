namespace BelraVex
{
    /// <summary>
    /// How an attachment follows its hang point.
    /// </summary>
    public enum ATTACH_FOLLOW_TYPE
    {
        NONE = 0,
    }
}
