/// <summary>Shared definitions.</summary>
public class UECommonDef
{
    /// <summary>Binding of the host with another player; the values of E_BIND_MODE.</summary>
    public static class MOUSE_BIND_TYPE
    {
        public const E_BIND_MODE NONE = E_BIND_MODE.E_BIND_MODE_NORMAL;
    }
}
