using GNET.Common;

/// <summary>
/// Client-to-server debug (GM) command. CreateC2SCmd builds it for codes 10 and 11; the object carries
/// 10, the first of them. The console command's id follows the code, then its integer arguments,
/// count first.
/// </summary>
public class UEDebugCmdSend : UEGSCmd
{
    public ushort cmdID;
    public int[] args = new int[0];

    public UEDebugCmdSend() : base(10) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(cmdID);
        os.marshal(args.Length);
        for (int i = 0; i < args.Length; i++)
        {
            os.marshal(args[i]);
        }
        return os;
    }
}
