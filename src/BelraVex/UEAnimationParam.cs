namespace BelraVex
{
    /// <summary>
    /// An animation an action plays (UEEntityAnimationComponent.PlayActionAnimation).
    /// </summary>
    public class UEAnimationParam
    {
        public string ClipName;
        public float Speed = 1.0f;
    }
}
