/// <summary>Host definitions.</summary>
public class UEDef
{
    /// <summary>Cool time indexes of the host (UEHostCoolTime.GetCoolTime).</summary>
    public enum HOST_COOLTIME
    {
        // Normal slots run 1..99 (GetCoolTime answers none for 0); the PK state takes the first.
        HOST_COOLTIME_PK_STATE = 1,
    }
}
