/// <summary>
/// Shows counts of the entities in the scene.
/// </summary>
public class UEEntityStatProfiler : UEProfilerBase
{
    public override void OnGUI()
    {
        throw new System.NotImplementedException();
    }
}
