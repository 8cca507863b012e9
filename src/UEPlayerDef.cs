/// <summary>
/// Player definitions: actions, state bits, marriage, binding and mount requests.
/// </summary>
public class UEPlayerDef
{
    public enum PLAYER_ACTION
    {
        ACT_STAND = 0,
        ACT_FIGHT_STAND,
        ACT_DIE,
        ACT_LIE_TO_STAND,
        ACT_HOME_WALK,
        ACT_HOME_WALK_STOP,
    }

    /// <summary>
    /// Bits of UEPlayer.States.
    /// </summary>
    [System.Flags]
    public enum PLAYER_STATES : ulong
    {
        DYING = 1ul << 0,
        FLOATING = 1ul << 1,
        ST_LWAR = 1ul << 2,
        ST_LWAR_SCORE = 1ul << 3,
        DARTING = 1ul << 4,
        PATH_MOVING = 1ul << 5,
        INVADER_STATE = 1ul << 6,
    }

    public enum MARRIAGE_STATE
    {
        MAR_S_NONE = 0,
        SINGLE,
        ENGAGEMENT,
        REMOVE_ENGAGED,
        MARRIED,
        INDIVORCE,
    }

    /// <summary>
    /// The player's binding with another (hugging): the values of E_BIND_MODE.
    /// </summary>
    public static class BIND_MODE
    {
        public const E_BIND_MODE BIND_HUG = E_BIND_MODE.E_BIND_MODE_HUG;
        public const E_BIND_MODE BIND_HUGGED = E_BIND_MODE.E_BIND_MODE_HUGGED;
    }

    /// <summary>
    /// Cool-time indices of player actions.
    /// </summary>
    public static class COOLDOWN_TYPE
    {
        // the couple's teleport to each other
        public const int COUPLE_GO = UENetDef.COOL_TIME.CT_RELEASE_GOTO_COUPLE;
    }

    // the host mount's request: 0 gets off (as the mount's own code sends it)
    public enum MOUNT_REQUEST_TYPE
    {
        DISMOUNT = 0,
        MOUNT = 1,
    }
}
