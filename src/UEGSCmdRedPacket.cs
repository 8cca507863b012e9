/// <summary>
/// The red packet game commands: the answers to sending one (DlgRedPacketSend) and to grabbing
/// one (DlgRedPacketWorld / DlgRedPacketLeague). The packets themselves come as protocols
/// (UEPrtclRedPacket) into UERedPacketMan.
/// </summary>
public static class UEGSCmdRedPacket
{
    // UEGSS2CSendRedPacket_Re (337): sent, the amount shows; otherwise the server's reason
    public static int On_GSCmd_SendRedPacket_Re(UEGSCmd gsCmd)
    {
        UEGSS2CSendRedPacket_Re cmd = gsCmd as UEGSS2CSendRedPacket_Re;
        if (cmd == null)
            return (int)UEGSCmdRet.ERR_SUCCESS;

        if (cmd.retcode != (int)GNET.GS_ERROR.ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.retcode), DlgTipMan.MessageType.ERROR);
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }
        DlgRedPacketSendSuccess dlg = UEGlobal.GetUIMan().OpenDialog<DlgRedPacketSendSuccess>(false);
        if (dlg != null)
        {
            dlg.SetSendAmout(cmd.send_amout, cmd.type);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CReceiveRedPacket_Re (338): the amount grabbed shows (nothing left: the empty
    // packet), and the packet's receivers are asked for so the list shows it grabbed
    public static int On_GSCmd_ReceiveRedPacket_Re(UEGSCmd gsCmd)
    {
        UEGSS2CReceiveRedPacket_Re cmd = gsCmd as UEGSS2CReceiveRedPacket_Re;
        if (cmd == null)
            return (int)UEGSCmdRet.ERR_SUCCESS;

        if (cmd.retcode != (int)GNET.GS_ERROR.ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.retcode), DlgTipMan.MessageType.ERROR);
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }
        UERedPacketMan man = UEGlobal.GetRedPacketMan();
        RedPacketInfo packet = man != null ? man.FindRedPacketByID(cmd.packet_id) : null;
        if (packet != null)
        {
            packet.mReceivedAmount = cmd.received_amout;
        }
        if (cmd.received_amout > 0)
        {
            DlgRedPacketGrab grab = UEGlobal.GetUIMan().OpenDialog<DlgRedPacketGrab>(false);
            if (grab != null)
            {
                grab.SetSendAmout(cmd.received_amout);
            }
        }
        else
        {
            UEGlobal.GetUIMan().OpenDialog<DlgRedPacketNothing>(false);
        }
        UEC2SDlv.QueryRedPacketDetailInfo(UEGlobal.GetHostPlayerID(), cmd.packet_id);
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
