/// <summary>
/// Registers the RedPacket game commands. The first commit holds no code that acts on them (the
/// managers that would are missing), so their handlers accept them and change nothing.
/// </summary>
public static class UEGSCmdRedPacket
{
    // UEGSS2CSendRedPacket_Re (337)
    public static int On_GSCmd_SendRedPacket_Re(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CReceiveRedPacket_Re (338)
    public static int On_GSCmd_ReceiveRedPacket_Re(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegistGSCmdRedPacket(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        handler.RegisterCmdHandler(337, On_GSCmd_SendRedPacket_Re);
        handler.RegisterCmdHandler(338, On_GSCmd_ReceiveRedPacket_Re);
    }
}
