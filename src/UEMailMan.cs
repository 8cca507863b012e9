using System.Collections.Generic;
using GNET.Common;
using GNET.Rpcdata;

/// <summary>
/// The host's mailbox: mail headers from GetMailList_Re, bodies from GetMail_Re shown as they arrive,
/// and the removals that the delete, attachment and block replies report.
/// </summary>
public class UEMailMan
{
    /// <summary>Bit of MailHeader.attribute set once the mail has been read.</summary>
    public const byte MAIL_ATTR_READ = 0x01;

    private List<MailHeader> mMailList = new List<MailHeader>();

    public List<MailHeader> GetMailList()
    {
        return mMailList;
    }

    public MailHeader GetMailHeader(int mailId)
    {
        for (int i = 0; i < mMailList.Count; i++)
        {
            if (mMailList[i].id == mailId)
            {
                return mMailList[i];
            }
        }
        return null;
    }

    /// <summary>The header list replaces the one kept.</summary>
    public void AddMailList(RpcDataVector<MailHeader> mailList)
    {
        mMailList.Clear();
        if (mailList != null)
        {
            mMailList.AddRange(mailList);
        }
        mMailList.Sort((a, b) => b.send_time.CompareTo(a.send_time));
        RefreshMailDialog();
    }

    // the open mail list shows the headers kept
    private static void RefreshMailDialog()
    {
        DlgChatMail dlg = UEGlobal.GetUIMan().GetDialog<DlgChatMail>();
        if (dlg != null && dlg.IsShow())
        {
            dlg.UpdateView();
        }
    }

    /// <summary>A mail's body arrived: its header is marked read.</summary>
    public void AddMailDetail(Mail mail)
    {
        if (mail == null)
        {
            return;
        }
        MailHeader header = GetMailHeader(mail.mail_id);
        if (header != null)
        {
            header.attribute |= MAIL_ATTR_READ;
        }
        // the mail read shows in the mail dialog
        DlgSystemMail dlg = UEGlobal.GetUIMan().OpenDialog<DlgSystemMail>(false);
        if (dlg != null)
        {
            dlg.SetMail(mail);
        }
        RefreshMailDialog();
    }

    public void DeleteMail(int mailId)
    {
        mMailList.RemoveAll(h => h.id == mailId);
        RefreshMailDialog();
    }

    /// <summary>Number of mails not read yet.</summary>
    public int GetNewMailNum()
    {
        int num = 0;
        for (int i = 0; i < mMailList.Count; i++)
        {
            if ((mMailList[i].attribute & MAIL_ATTR_READ) == 0)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>Asks the server for the mail headers.</summary>
    public void RequestMailList()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }
        GNET.GetMailList cm = new GNET.GetMailList();
        cm.roleid = session.CharacterID;
        cm.uclient_sid = 0;
        session.SendNetData(cm);
    }

    /// <summary>Asks the server for the body of a mail (GetMail_Re answers).</summary>
    public void RequestMail(int mailId)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }
        GNET.GetMail cm = new GNET.GetMail();
        cm.roleid = session.CharacterID;
        cm.uclient_sid = 0;
        cm.mail_id = (ushort)mailId;
        session.SendNetData(cm);
    }

    /// <summary>Takes the attachment of a mail into the packs (GetMailAttach_Re answers).</summary>
    public void RequestMailAttach(int mailId)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }
        GNET.GetMailAttach cm = new GNET.GetMailAttach();
        cm.roleid = session.CharacterID;
        cm.uclient_sid = 0;
        cm.mail_id = (ushort)mailId;
        cm.vdata = new VitalRoleData();
        cm.vdata.roleid = session.CharacterID;
        session.SendNetData(cm);
    }

    /// <summary>Takes the attachments of all mails into the packs (GetAllMailAttach_Re answers).</summary>
    public void RequestAllMailAttach()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }
        GNET.GetAllMailAttach cm = new GNET.GetAllMailAttach();
        cm.roleid = session.CharacterID;
        cm.uclient_sid = 0;
        session.SendNetData(cm);
    }

    /// <summary>Deletes a mail (DeleteMail_Re answers).</summary>
    public void RequestDeleteMail(int mailId)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }
        GNET.DeleteMail cm = new GNET.DeleteMail();
        cm.roleid = session.CharacterID;
        cm.uclient_sid = 0;
        cm.mail_id = (ushort)mailId;
        session.SendNetData(cm);
    }

    /// <summary>Blocks the mails of a sender (BlockPlayerMail_Re answers).</summary>
    public void RequestBlockPlayerMail(long senderId)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }
        GNET.BlockPlayerMail cm = new GNET.BlockPlayerMail();
        cm.roleid = session.CharacterID;
        cm.target_roleid = senderId;
        cm.uclient_sid = 0;
        session.SendNetData(cm);
    }

    /// <summary>The awards a system mail config gives: items, money, bound cash and experience.</summary>
    public static List<UECommonAward> GetSystemMailAward(uint mailId)
    {
        List<UECommonAward> awards = new List<UECommonAward>();
        DATA_TYPE dt;
        SYSTEM_MAIL_CONFIG conf = UEGlobal.GetDataMan().GetData(mailId, ID_SPACE.ID_SPACE_CONFIG, out dt) as SYSTEM_MAIL_CONFIG;
        if (conf == null || dt != DATA_TYPE.DT_SYSTEM_MAIL_CONFIG)
        {
            return awards;
        }
        for (int i = 0; i < conf.items.Length; i++)
        {
            if (conf.items[i] != null && conf.items[i].item_id != 0 && conf.items[i].item_count > 0)
            {
                awards.Add(new UECommonAward { AwardType = AwardType.Item, AwardId = (int)conf.items[i].item_id, AwardNum = conf.items[i].item_count });
            }
        }
        if (conf.money > 0)
        {
            awards.Add(new UECommonAward { AwardType = AwardType.Money, AwardNum = conf.money });
        }
        if (conf.bind_cash > 0)
        {
            awards.Add(new UECommonAward { AwardType = AwardType.BindCash, AwardNum = conf.bind_cash });
        }
        if (conf.exp > 0)
        {
            awards.Add(new UECommonAward { AwardType = AwardType.Exp, AwardNum = conf.exp });
        }
        return awards;
    }
}
