namespace GNET
{
    /// <summary>
    /// Result codes of game-server commands; ERR_REQUEST_TRY is the handler result that postpones a command to be retried (PrtclRet.POSTPONED).
    /// </summary>
    public enum GS_ERROR
    {
        ERR_SUCCESS = 0,
        ERROR_SUCCESS = 0,
        ERR_REQUEST_TRY = 2
    }
}
