/// <summary>
/// A dynamic scene object the server places (doors, traps, decorations).
/// </summary>
public class UEMatterDynObj : UEMatter
{
    public UEMatterDynObj(UEMatterMan man) : base(man)
    {
    }
}
