/// <summary>
/// How an NPC (or another player) moves between the positions the server sends.
/// </summary>
public class UENPCStateMove
{
    // metres a second
    public float Speed { get; set; }
}
