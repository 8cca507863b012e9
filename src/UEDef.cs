/// <summary>Host definitions.</summary>
public class UEDef
{
    /// <summary>Cool time indexes of the host (UEHostCoolTime.GetCoolTime).</summary>
    public enum HOST_COOLTIME
    {
        // the PK state: the cool time of switching the killing (PvP) mode
        HOST_COOLTIME_PK_STATE = UENetDef.COOL_TIME.CT_SWITCH_BACK_KILLING_MODE,
    }
}
