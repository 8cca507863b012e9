/// <summary>
/// Money dropped in the world.
/// </summary>
public class UEMatterMoney : UEMatter
{
    public UEMatterMoney(UEMatterMan man) : base(man)
    {
    }

    public override bool IsMoney() { return true; }
}
