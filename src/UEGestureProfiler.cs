/// <summary>
/// Shows the touch gestures being recognised.
/// </summary>
public class UEGestureProfiler : UEProfilerBase
{
    public override void OnGUI()
    {
        throw new System.NotImplementedException();
    }
}
