/// <summary>
/// Versions compiled into the client. The server refuses a client older than its own version.
/// </summary>
public enum UEVersion
{
    GameClientVersion = 1,
}
