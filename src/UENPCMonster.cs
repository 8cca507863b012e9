/// <summary>
/// An NPC the host may fight.
/// </summary>
public class UENPCMonster : UENPC
{
    public UENPCMonster(UENPCMan man) : base(man)
    {
    }

    public override bool IsMonsterNPC() { return true; }
}
