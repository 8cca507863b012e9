namespace BelraVex
{
    /// <summary>
    /// Kinds of action data (UEActionData).
    /// </summary>
    public enum UEActionType
    {
        AnimationQueue = 0,
        AttachHoming = 1,
        AttachSurround = 2,
        AttachVisible = 3,
        AttackAction = 4,
        CameraShake = 5,
    }
}
