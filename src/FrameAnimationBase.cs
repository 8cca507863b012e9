public class FrameAnimationBase
{
}
