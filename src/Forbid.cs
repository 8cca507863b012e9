/// <summary>Forbid kinds of a Forbid notice from the server.</summary>
public class Forbid
{
    /// <summary>What a forbid notice forbids.</summary>
    public enum FORBID_TYPE
    {
        FBD_FORBID_LOGIN = 100,
        FBD_FORBID_TALK = 101,
        FBD_FORBID_TRADE = 102,
        FBD_FORBID_SELL = 103,
        FBD_FORBID_CHANGE_TEAM = 104,
    }
}
