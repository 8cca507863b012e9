namespace BelraVex
{
    /// <summary>
    /// Where a flying effect starts or ends: at the entity itself or at a scene point. Stored in
    /// the data by name.
    /// </summary>
    public enum UEAttackFlyUseType
    {
        Self = 0,
        Scene = 1,
    }
}
