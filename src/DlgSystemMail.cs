/*
 * Shows one mail and offers three actions on it. SetMail stores the mail and decodes its sender,
 * title and content with UEDataUtil.UnmarshalString. The attachment button is shown only when the
 * attachment is non-empty. Each button sends a request through the mail manager, using the stored
 * mail's id or sender id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// A mail read: sender, title and text, and the button that takes its attachment into the packs
/// (GetMailAttach_Re closes the dialog, UEPrtclMail); deleting the mail or blocking its sender's
/// mails closes it.
/// </summary>
public class DlgSystemMail : DlgPanel
{
    public UILabel _senderLabel;
    public UILabel _titleLabel;
    public UILabel _contentLabel;
    public DlgButton _getAttachBtn;
    public DlgButton _deleteBtn;
    public DlgButton _blockBtn;

    private Mail mMail;

    public override void OnInit()
    {
        base.OnInit();
        if (_getAttachBtn != null)
        {
            _getAttachBtn.SetOnClickCallback(OnGetAttachClick);
        }
        if (_deleteBtn != null)
        {
            _deleteBtn.SetOnClickCallback(OnDeleteClick);
        }
        if (_blockBtn != null)
        {
            _blockBtn.SetOnClickCallback(OnBlockClick);
        }
    }

    public void SetMail(Mail mail)
    {
        // The mail is stored before the null check, so a null mail turns every button click into a
        // no-op and leaves the labels as they were.
        mMail = mail;
        if (mail == null)
        {
            return;
        }
        if (_senderLabel != null)
        {
            _senderLabel.text = UEDataUtil.UnmarshalString(mail.sender_name);
        }
        if (_titleLabel != null)
        {
            _titleLabel.text = UEDataUtil.UnmarshalString(mail.title);
        }
        if (_contentLabel != null)
        {
            _contentLabel.text = UEDataUtil.UnmarshalString(mail.content);
        }
        if (_getAttachBtn != null)
        {
            _getAttachBtn.Show(HasAttach(mail));
        }
    }

    private static bool HasAttach(Mail mail)
    {
        // A null or zero-size attachment counts as none.
        return mail.attachment != null && mail.attachment.size() > 0;
    }

    private void OnGetAttachClick()
    {
        UEMailMan mailMan = UEGlobal.GetMailMan();
        // HasAttach is checked again here, so clicking on a mail without an attachment does
        // nothing.
        if (mailMan == null || mMail == null || !HasAttach(mMail))
        {
            return;
        }
        // Only the request is sent here, and the dialog stays open.
        mailMan.RequestMailAttach(mMail.mail_id);
    }

    private void OnDeleteClick()
    {
        if (UEGlobal.GetMailMan() != null && mMail != null)
        {
            UEGlobal.GetMailMan().RequestDeleteMail(mMail.mail_id);
            // The dialog closes right after the request is sent, without waiting for an answer.
            Close();
        }
    }

    private void OnBlockClick()
    {
        if (UEGlobal.GetMailMan() != null && mMail != null)
        {
            // The request names the mail's sender_id rather than the mail itself.
            UEGlobal.GetMailMan().RequestBlockPlayerMail(mMail.sender_id);
            Close();
        }
    }
}
