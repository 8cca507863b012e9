namespace BelraVex
{
    /// <summary>
    /// Which skins of a model a skin call concerns.
    /// </summary>
    public enum SkinModelType
    {
        All = 0,
    }
}
