namespace BelraVex
{
    /// <summary>
    /// Trigger state of an attack-action component: waiting for its delay, or acting.
    /// </summary>
    public enum AttackActionTriggerType
    {
        None = 0,
        Wait = 1,
        Action = 2,
    }
}
