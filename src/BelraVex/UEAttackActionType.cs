namespace BelraVex
{
    /// <summary>
    /// Kinds of attack-action components.
    /// </summary>
    public enum UEAttackActionType
    {
        HitEffect = 0,
        FlyEffect = 1,
        FlyBackEffect = 2,
    }
}
