namespace BelraVex
{
    /// <summary>
    /// The action data kinds under the name the class attributes use; they are UEActionType.
    /// </summary>
    public static class UEActionDataType
    {
        public const UEActionType AnimationQueue = UEActionType.AnimationQueue;
        public const UEActionType AttachHoming = UEActionType.AttachHoming;
        public const UEActionType AttachSurround = UEActionType.AttachSurround;
        public const UEActionType AttachVisible = UEActionType.AttachVisible;
        public const UEActionType AttackAction = UEActionType.AttackAction;
        public const UEActionType CameraShake = UEActionType.CameraShake;
    }
}
