using System.Collections.Generic;
using GNET.Rpcdata;

/// <summary>
/// The mail list of the chat window: sender and title of each mail.
/// </summary>
public class DlgChatMail : DlgPanel
{
    public DlgScrollView _mailList;

    private List<MailHeader> mMails = new List<MailHeader>();

    public List<MailHeader> GetMails()
    {
        return mMails;
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UEMailMan mailMan = UEGlobal.GetMailMan();
        List<MailHeader> mails = mailMan != null ? mailMan.GetMailList() : null;
        mMails = mails != null ? new List<MailHeader>(mails) : new List<MailHeader>();
        if (_mailList != null)
        {
            _mailList.Init(mMails.Count, OnCreateMailCell, null);
            _mailList.UpdateView();
        }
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
