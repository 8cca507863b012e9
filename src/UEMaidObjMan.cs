/// <summary>Manager of the maid objects of a home world (the world keeps one; nothing is asked of it yet).</summary>
public class UEMaidObjMan : UEManager
{
    public UEMaidObjMan(UEWorld world)
        : base(world)
    {
    }
}
