/// <summary>
/// Load state of a server as the server list gives it.
/// </summary>
public enum SERVER_STATE
{
    NORMAL = 0,
    BUSY,
    FULL,
    MAINTAIN,
}
