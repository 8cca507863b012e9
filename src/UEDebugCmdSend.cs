/// <summary>
/// Client-to-server debug command. CreateC2SCmd builds it for codes 10 and 11; the object carries
/// 10, the first of them.
/// </summary>
public class UEDebugCmdSend : UEGSCmd
{
    public UEDebugCmdSend() : base(10) { }
}
