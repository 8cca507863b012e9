/// <summary>Fields of a play-end growth log (UEGrowthyPlayEndLog): who played what, how it ended and what it gave.</summary>
public class UEPlayEndParam
{
    public string LTG = string.Empty;
    public string ULV = string.Empty;
    public string ULVS = string.Empty;
    public string PID = string.Empty;
    public GROWTHY_PLAYEND_GMOD Mod;
    public string PlayedStage = string.Empty;
    public GROWTHY_PLAYEND_PWIN Win;
    public GROWTHY_PLAYEND_PWIN_DTL WinDtl;
    public int SCR;
    public int KMON;
    public int CASH;
    public int GOLD;
    public int EXPR;
    public int PTM;
    public string REP = string.Empty;
    public string IREP = string.Empty;
    public string AUTO = string.Empty;
    public string PGID = string.Empty;
    public string STR2 = string.Empty;
    public string STR3 = string.Empty;
    /// <summary>Items gained, as the log writes them.</summary>
    public string ItemStr = string.Empty;
    /// <summary>Characters played with, as the log writes them.</summary>
    public string FCharStr = string.Empty;

    public string GetItemStr()
    {
        return ItemStr;
    }

    public string GetFCharStr()
    {
        return FCharStr;
    }
}
