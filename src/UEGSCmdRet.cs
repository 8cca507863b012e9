/// <summary>
/// What a game command handler returns to the protocol loop in UESession: 2 puts the command on
/// the delayed queue to be handled again on a later tick.
/// </summary>
public enum UEGSCmdRet
{
    ERR_SUCCESS = 0,
    ERR_QUEUE = 2,
}
