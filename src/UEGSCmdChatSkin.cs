/// <summary>
/// Handles the two server replies about chat-box skins and registers them on a UEGSCmdHandler. The
/// skin-data reply stores the data on the user's chat-skin object and refreshes the skin dialog if
/// it exists. The use-skin reply reports a non-success retcode as a network error and stops there.
/// Otherwise, it marks the skin as selected and selects its cell, but only while the dialog is
/// shown. Both handlers return 0 on every path.
/// </summary>
public class UEGSCmdChatSkin
{
    // 聊天框皮肤信息
    public static int On_GSCmd_ChatSkin_RE(UEGSCmd gsCmd)
    {
        UEGSS2CChatSkin_RE protocol = gsCmd as UEGSS2CChatSkin_RE;
        UEHostUserChatSkin chatSkin = UEGlobal.GetUserChatSkin();
        if (protocol != null && chatSkin != null)
        {
            chatSkin.SetChatSkinData(protocol);
        }
        // The dialog is refreshed even when the protocol or the skin object is null.
        DlgChatSkin dlg = UEGlobal.GetUIMan().GetDialog<DlgChatSkin>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
        return 0;
    }

    // 配置聊天框皮肤返回
    public static int On_GSCmd_UseChatSkin_RE(UEGSCmd gsCmd)
    {
        UEGSS2CUseChatSkin_RE protocol = gsCmd as UEGSS2CUseChatSkin_RE;
        if (protocol != null)
        {
            GNET.NET_ERROR error = (GNET.NET_ERROR)protocol.retcode;
            if (error != GNET.NET_ERROR.ERROR_SUCCESS)
            {
                UEGlobal.NotifyNetError(error, false);
                return 0;
            }
            DlgChatSkin dlg = UEGlobal.GetUIMan().GetDialog<DlgChatSkin>();
            UEHostUserChatSkin chatSkin = UEGlobal.GetUserChatSkin();
            if (dlg != null && chatSkin != null && dlg.IsShow()) 
            {
                chatSkin.SetCurSelectedSkinID(protocol.skin_id);
                // The cell index comes from the skin id, so the view follows the selection that
                // was just stored.
                dlg.chatSkinView.SelectCell(chatSkin.GetCellIndexBySkinID(protocol.skin_id),true);
            }
            return 0;
        }
        return 0;
    }
    
    /// <summary>
    /// 注册处理消息的函数
    /// </summary>
    public static void RegisterCmdChatSkin(UEGSCmdHandler handler)
    {
        if (null == handler)
        {
            return;
        }

        handler.RegisterCmdHandler((int)PROTOCOL_TYPE.PROTOCOLGS_S2C_CHATSKIN_RE, On_GSCmd_ChatSkin_RE);
        handler.RegisterCmdHandler((int)PROTOCOL_TYPE.PROTOCOLGS_S2C_USE_CHATSKIN_RE, On_GSCmd_UseChatSkin_RE);
    }
}
