/// <summary>
/// An item dropped in the world.
/// </summary>
public class UEMatterItem : UEMatter
{
    public UEMatterItem(UEMatterMan man) : base(man)
    {
    }
}
