using System.Collections.Generic;
using GNET.Rpcdata;

/// <summary>
/// The mail list of the chat window: sender and title of each mail, and the button that takes the
/// attachments of all mails.
/// </summary>
public class DlgChatMail : DlgPanel
{
    public DlgScrollView _mailList;
    public DlgButton _getAllAttachBtn;

    private List<MailHeader> mMails = new List<MailHeader>();

    public override void OnInit()
    {
        base.OnInit();
        if (_getAllAttachBtn != null)
        {
            _getAllAttachBtn.SetOnClickCallback(OnGetAllAttachClick);
        }
    }

    private void OnGetAllAttachClick()
    {
        if (UEGlobal.GetMailMan() != null)
        {
            UEGlobal.GetMailMan().RequestAllMailAttach();
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
        // the list shown is the one kept; the server's fresh one follows (GetMailList_Re)
        UEMailMan mailMan = UEGlobal.GetMailMan();
        if (mailMan != null)
        {
            mailMan.RequestMailList();
        }
    }

    public void UpdateView()
    {
        UEMailMan mailMan = UEGlobal.GetMailMan();
        List<MailHeader> mails = mailMan != null ? mailMan.GetMailList() : null;
        mMails = mails != null ? new List<MailHeader>(mails) : new List<MailHeader>();
        if (_mailList != null)
        {
            _mailList.Init(mMails.Count, OnCreateMailCell, OnSelectMailCell);
            _mailList.UpdateView();
        }
    }

    /// <summary>
    /// Reading a mail: its body is asked for each time (GetMail_Re shows it).
    /// </summary>
    public void ReadMail(int index)
    {
        UEMailMan mailMan = UEGlobal.GetMailMan();
        if (mailMan == null || index < 0 || index >= mMails.Count)
        {
            return;
        }
        mailMan.RequestMail(mMails[index].id);
    }

    private void OnSelectMailCell(DlgGridCell cell, int index)
    {
        ReadMail(index);
    }

    private void OnCreateMailCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mMails.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            MailHeader mail = mMails[index];
            label.text = UEDataUtil.UnmarshalString(mail.sender_name) + ": " + UEDataUtil.UnmarshalString(mail.title);
        }
    }
}
