namespace GNET
{
    /// <summary>
    /// Handles one received protocol; the result is a PrtclRet value (2 = postponed, retried later).
    /// </summary>
    public delegate int PrtclHandler(Protocol protocol);
}
