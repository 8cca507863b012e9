namespace BelraVex
{
    /// <summary>
    /// Direction of a flying effect. Stored in the data by name.
    /// </summary>
    public enum UEAttackFlyTargetType
    {
        EmitterToTarget = 0,
        TargetToEmitter = 1,
    }
}
