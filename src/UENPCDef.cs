/// <summary>
/// NPC definitions.
/// </summary>
public class UENPCDef
{
    public enum NPC_ACTION
    {
        ACT_INVALID = -1,
        ACT_STAND = 0,
        ACT_FIGHT_STAND,
        ACT_LIE_TO_STAND,
    }
}
