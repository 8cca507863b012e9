/*
 * Handles the client side of mail: each On_Protocol_ method gets a protocol already routed by type
 * and casts it to its reply class. It then updates the mail manager and refreshes, opens or closes
 * the mail dialogs. RegisterPrtclMail binds all eight handlers to their protocol types, so it must
 * run before any of them can be called. Every handler first checks for a live session and returns
 * ERR_SKIP_NET_ERROR at once if there is none. Handlers that read a retcode report a failure
 * through NotifyNetError and return that same code. ShowCenterMsgMail queues a mail entry in the
 * message center, and its callback opens the mail tab.
 */
using GNET;
using System.Text;
using UnityEngine;

public class UEPrtclMail
{
    private static int On_Protocol_GetMailList_Re(Protocol protocol)
    {
        // The session is fetched only for this null guard, and nothing else in the method reads
        // it.
        UESession t = UEGlobal.GetSession();
        if (t == null)
        {
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        // The cast expects dispatch by GetMailList_Re type; any other protocol type would throw
        // InvalidCastException.
        GetMailList_Re re = (GetMailList_Re)protocol;

        UEMailMan man = UEGlobal.GetMailMan();
        if (man != null)
        {
            // The list is stored before the auction filter check below, so that check runs with
            // the manager already holding this list. No retcode is examined.
            man.AddMailList(re.mail_list);
        }

        DlgAuctionFilter dialogAuctionFilter = UEGlobal.GetUIMan().GetDialog<DlgAuctionFilter>();
        if (dialogAuctionFilter != null)
        {
            dialogAuctionFilter.CheckAuctionMail();
        }

        return UENetConsts.OP_SUCCESS;
    }


    /// <summary>
    /// Stores one mail's full contents in the mail manager. It checks no retcode and refreshes no
    /// dialog.
    /// </summary>
    private static int On_Protocol_GetMail_Re(Protocol protocol)
    {
        UESession t = UEGlobal.GetSession();
        if (t == null)
        {
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        GetMail_Re re = (GetMail_Re)protocol;

        if (UEGlobal.GetMailMan() != null)
        {
            UEGlobal.GetMailMan().AddMailDetail(re.mail);
        }

        return UENetConsts.OP_SUCCESS;
    }

    private static int On_Protocol_GetMailAttach_Re(Protocol protocol)
    {
        UESession t = UEGlobal.GetSession();
        if (t == null)
        {
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        GetMailAttach_Re re = (GetMailAttach_Re)protocol;
        // The raw int retcode is cast to NET_ERROR so it can be compared and passed to
        // NotifyNetError.
        NET_ERROR error = (NET_ERROR)re.retcode;
        if (NET_ERROR.ERROR_SUCCESS != error)
        {
            UEGlobal.NotifyNetError(error);
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        UEMailMan man = UEGlobal.GetMailMan();
        // The whole success path depends on a mail manager existing; without one, the handler
        // still returns OP_SUCCESS but nothing is shown.
        if (man != null)
        {
            // OpenDialog is used here rather than GetDialog, so the mail chat view is brought up
            // and refreshed even if it was not already showing.
            DlgChatMail dialog1 = UEGlobal.GetUIMan().OpenDialog<DlgChatMail>();
            if (dialog1 != null)
            {
                dialog1.UpdateView();
            }
            DlgSystemMail dialog2 = UEGlobal.GetUIMan().GetDialog<DlgSystemMail>();

            if(dialog2 != null)
                dialog2.Close();

            UEGlobal.ShowNotify(UEGlobal.GetString("MAIL_GET_ATTACH_SUCCESS"), DlgTipMan.MessageType.ERROR);

            // A receive-present social event is sent with an empty detail string after each
            // successful collection.
            UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.RECEIVE_PRESENT, string.Empty);
        }

        return UENetConsts.OP_SUCCESS;
    }

    /// <summary>
    /// Collects attachments from several mails at once. A retcode in the inclusive range
    /// ERROR_MAIL_EXCEED_INV_CAP to ERROR_MAIL_EXCEED_SUB_INV_CAP counts as partial success: the
    /// mails in mail_ids are still removed locally and the view is refreshed, but the error is
    /// reported instead of the success tip. For example, ERROR_MAIL_EXCEED_INV_CAP with mail_ids
    /// {3, 7} deletes mails 3 and 7 and then calls NotifyNetError. Any other failure returns
    /// ERR_SKIP_NET_ERROR with no tip.
    /// </summary>
    private static int On_Protocol_GetAllMailAttach_Re(Protocol protocol)
    {
        UESession t = UEGlobal.GetSession();
        if (t == null)
        {
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        GetAllMailAttach_Re re = (GetAllMailAttach_Re)protocol;
        // The range test depends on the numeric order of the NET_ERROR members between these two
        // bounds.
        if ((NET_ERROR.ERROR_SUCCESS == (NET_ERROR)re.retcode) ||
            ((int)NET_ERROR.ERROR_MAIL_EXCEED_INV_CAP <= re.retcode && re.retcode <= (int)NET_ERROR.ERROR_MAIL_EXCEED_SUB_INV_CAP))
        {
            UEMailMan man = UEGlobal.GetMailMan();
            if (man != null && re.mail_ids.Count > 0)
            {
                for (int i = 0; i < re.mail_ids.Count; i++)
                {
                    // Each id is cast to ushort, so only its low 16 bits reach DeleteMail.
                    ushort index = (ushort)re.mail_ids[i];
                    man.DeleteMail(index);
                }

                DlgChatMail dialog = UEGlobal.GetUIMan().GetDialog<DlgChatMail>();
                if (dialog != null)
                {
                    dialog.UpdateView();
                }
            }
            if (NET_ERROR.ERROR_SUCCESS == (NET_ERROR)re.retcode)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("MAIL_GET_ALL_ATTACH_SUCCESS"), DlgTipMan.MessageType.ERROR);
            }
            else
            {
                UEGlobal.NotifyNetError((NET_ERROR)re.retcode);
            }
        }
        else
        {
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        return UENetConsts.OP_SUCCESS;
    }

    /// <summary>
    /// Handles a server notice of new mail. It asks for a fresh mail list unless the client is on
    /// the central server or the host is in a chaos maze map. It then shows one tip per announced
    /// id that resolves to a system mail config with non-empty hint text.
    /// </summary>
    private static int On_Protocol_AnnounceNewMail(Protocol protocol)
    {
        UESession t = UEGlobal.GetSession();
        if (t == null)
        {
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        AnnounceNewMail announceMail = (AnnounceNewMail)protocol;

        if (UEGlobal.GetMailMan() != null)
        {
            if (!UEGlobal.IsServerCentral() && !UEPlayerUtil.IsHostInChaosMazeMap())
            {
                UEGlobal.GetMailMan().RequestMailList();
            }
        }

        for (int i = 0; i < announceMail.mail_ids.Count; i++)
        {
            // Only the low 16 bits of each id survive the ushort cast before the lookup as a uint.
            uint id = (ushort)announceMail.mail_ids[i];
            DATA_TYPE dt;
            SYSTEM_MAIL_CONFIG dataObject = UEGlobal.GetDataMan().GetData(id, ID_SPACE.ID_SPACE_CONFIG, out dt) as SYSTEM_MAIL_CONFIG;
            // Both the cast and the reported data type must match, so ids that are missing or
            // belong to another config type are skipped without a message.
            if (dataObject != null && dt == DATA_TYPE.DT_SYSTEM_MAIL_CONFIG)
            {
                string hint_text = UEGlobal.GetDataMan().GetTextByID(dataObject.hint_text_id);
                if (!string.IsNullOrEmpty(hint_text))
                    UEGlobal.ShowNotify(hint_text, DlgTipMan.MessageType.ERROR);
            }
        }

        return UENetConsts.OP_SUCCESS;
    }

    /// <summary>
    /// Adds a mail entry with empty text to the message center and registers NewMailCallback as its
    /// callback; nothing is queued if there is no message center.
    /// </summary>
    public static void ShowCenterMsgMail()
    {
        UEMessageCenterMan man = UEGlobal.GetMessageCenter();
        if (man != null)
        {
            man.AddMessage(string.Empty, UEMessageCenterMan.MessageType.Mail, NewMailCallback);
        }
    }

    /// <summary>
    /// Shows a forbidding tip on the central server or inside a chaos maze map, which are the same
    /// conditions under which AnnounceNewMail skips RequestMailList. Otherwise it opens the main
    /// chat dialog on its mail tab, closes the normal and friend chat dialogs and opens the mail
    /// chat dialog. Neither argument is read.
    /// </summary>
    static void NewMailCallback(bool b, object obj)
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        DlgChatMain dialogChatMain = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>();
        if (dialogChatMain != null)
        {
            dialogChatMain.SelectMailTab();
        }

        UEGlobal.GetUIMan().CloseDialog<DlgChatNormal>();
        UEGlobal.GetUIMan().CloseDialog<DlgChatFriend>();
        UEGlobal.GetUIMan().OpenDialog<DlgChatMail>();
    }

    /// <summary>
    /// Removes the deleted mail locally and refreshes the mail chat dialog if it is open; the
    /// retcode is not checked.
    /// </summary>
    private static int On_Protocol_DeleteMail_Re(Protocol protocol)
    {
        UESession t = UEGlobal.GetSession();
        if (t == null)
        {
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        DeleteMail_Re re = (DeleteMail_Re)protocol;

        if (UEGlobal.GetMailMan() != null)
        {
            UEGlobal.GetMailMan().DeleteMail(re.mail_id);

            DlgChatMail dialogChatMail = UEGlobal.GetUIMan().GetDialog<DlgChatMail>();
            if (dialogChatMail != null)
            {
                dialogChatMail.UpdateView();
            }
        }

        return UENetConsts.OP_SUCCESS;
    }

    /// <summary>
    /// 玩家发送邮件回应
    /// </summary>
    private static int On_Protocol_PlayerSendMail_Re(Protocol protocol)
    {
        // The edit dialog is closed and the sent tip shown only when the send succeeded and a mail
        // manager exists.
        UESession t = UEGlobal.GetSession();
        if (t == null)
        {
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        PlayerSendMail_Re re = (PlayerSendMail_Re)protocol;
        NET_ERROR error = (NET_ERROR)re.retcode;

        if (NET_ERROR.ERROR_SUCCESS != error)
        {
            UEGlobal.NotifyNetError(error);
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        if (UEGlobal.GetMailMan() != null)
        {
            DlgMailEdit dialogChatMail = UEGlobal.GetUIMan().GetDialog<DlgMailEdit>();
            if (dialogChatMail != null)
            {
                dialogChatMail.Close();
            }

            UEGlobal.ShowNotify(UEGlobal.GetString("MAIL_SEND_SUCCESS"), DlgTipMan.MessageType.ERROR);

            // The send-present event fires only when an attachment position other than -1 was
            // given with a non-zero count; the receiver id is passed as a string.
            if(re.attach_obj_pos != -1 && re.attach_obj_num != 0)
                UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.SEND_PRESENT, re.receiver.ToString());
        }

        return UENetConsts.OP_SUCCESS;
    }

    /// <summary>
    /// 玩家屏蔽邮件成功回应
    /// </summary>
    private static int On_Protocol_BlockPlayerMail_Re(Protocol protocol)
    {
        // After a successful block, the mails in mail_ids are removed locally the same way as in
        // On_Protocol_GetAllMailAttach_Re. The success tip is shown even when there is no mail
        // manager or the id list is empty.
        UESession t = UEGlobal.GetSession();
        if (t == null)
        {
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        BlockPlayerMail_Re re = (BlockPlayerMail_Re)protocol;
        NET_ERROR error = (NET_ERROR)re.retcode;

        if (NET_ERROR.ERROR_SUCCESS != error)
        {
            UEGlobal.NotifyNetError(error);
            return UENetConsts.ERR_SKIP_NET_ERROR;
        }

        UEMailMan man = UEGlobal.GetMailMan();
        if (man != null && re.mail_ids.Count > 0)
        {
            for (int i = 0; i < re.mail_ids.Count; i++)
            {
                ushort index = (ushort)re.mail_ids[i];
                man.DeleteMail(index);
            }

            DlgChatMail dialog = UEGlobal.GetUIMan().GetDialog<DlgChatMail>();
            if (dialog != null)
            {
                dialog.UpdateView();
            }
        }


        UEGlobal.ShowNotify(UEGlobal.GetString("MAIL_BLACK_SUCCESS"), DlgTipMan.MessageType.ERROR);

        return UENetConsts.OP_SUCCESS;
    }

    /// <summary>
    /// A null handler registers nothing; each of the eight protocol types is bound to exactly one
    /// handler.
    /// </summary>
    public static void RegisterPrtclMail(ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        handler.RegisterHandler((int)ProtocalType.GetMailList_Re, new HandlerStub(On_Protocol_GetMailList_Re));
        handler.RegisterHandler((int)ProtocalType.GetMail_Re, new HandlerStub(On_Protocol_GetMail_Re));
        handler.RegisterHandler((int)ProtocalType.GetMailAttach_Re, new HandlerStub(On_Protocol_GetMailAttach_Re));
        handler.RegisterHandler((int)ProtocalType.AnnounceNewMail, new HandlerStub(On_Protocol_AnnounceNewMail));
        handler.RegisterHandler((int)ProtocalType.DeleteMail_Re, new HandlerStub(On_Protocol_DeleteMail_Re));
        handler.RegisterHandler((int)ProtocalType.GetAllMailAttach_Re, new HandlerStub(On_Protocol_GetAllMailAttach_Re));
        handler.RegisterHandler((int)ProtocalType.PlayerSendMail_Re, new HandlerStub(On_Protocol_PlayerSendMail_Re));
        handler.RegisterHandler((int)ProtocalType.BlockPlayerMail_Re, new HandlerStub(On_Protocol_BlockPlayerMail_Re));
    }
}
