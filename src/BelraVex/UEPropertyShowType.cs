namespace BelraVex
{
    /// <summary>
    /// Whether the editor may change a shown property.
    /// </summary>
    public enum UEPropertyShowType
    {
        ReadOnly = 0,
        ReadWrite = 1,
    }
}
