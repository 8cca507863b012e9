/// <summary>
/// How a state answered an event: it ignored it, or it handled it.
/// </summary>
public enum EVENT_RET
{
    NORESPONSE = 0,
    PROCESSED,
}
