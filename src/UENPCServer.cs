/// <summary>
/// An NPC that offers services (talk, shop, tasks, transport).
/// </summary>
public class UENPCServer : UENPC
{
    public UENPCServer(UENPCMan man) : base(man)
    {
    }
}
