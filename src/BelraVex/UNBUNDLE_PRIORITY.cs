namespace BelraVex
{
    /// <summary>
    /// Unload priority of a bundle, read from the bundle map by name or number.
    /// </summary>
    public enum UNBUNDLE_PRIORITY
    {
    }
}
