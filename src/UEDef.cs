/// <summary>Host definitions.</summary>
public class UEDef
{
    /// <summary>Cool time indexes of the host (UEHostCoolTime.GetCoolTime).</summary>
    public enum HOST_COOLTIME
    {
        HOST_COOLTIME_PK_STATE = 0,
    }
}
