/// <summary>Frame animation of UI objects: the same frame stepping as SpriteFrameAnimationBase.</summary>
public abstract class FrameAnimationBase : SpriteFrameAnimationBase
{
}
