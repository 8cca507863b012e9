namespace BelraVex
{
    /// <summary>
    /// Unload priority of a bundle, read from the bundle map by name or number; the code names no
    /// value.
    /// </summary>
    public enum UNBUNDLE_PRIORITY
    {
    }
}
