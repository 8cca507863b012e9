/// <summary>Manager of the home land objects of a world (the world keeps one; nothing is asked of it yet).</summary>
public class UEHomeLandObjMan : UEManager
{
    public UEHomeLandObjMan(UEWorld world)
        : base(world)
    {
    }
}
