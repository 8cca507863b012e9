namespace BelraVex
{
    /// <summary>
    /// Special move of an object following a bezier path.
    /// </summary>
    public enum SPECIAL_MOVE
    {
        SPECIAL_PM_NONE = 0,
    }
}
