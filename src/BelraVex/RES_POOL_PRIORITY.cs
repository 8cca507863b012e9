namespace BelraVex
{
    /// <summary>
    /// Priority of a resource pool map (UEPoolResMap).
    /// </summary>
    public enum RES_POOL_PRIORITY
    {
        LOW = 0,
    }
}
