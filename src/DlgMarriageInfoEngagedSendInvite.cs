using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engaged couple's invitation page: its button has the server mail the wedding invitations;
/// the couple info's mail sync shows them sent.
/// </summary>
public class DlgMarriageInfoEngagedSendInvite : DlgPanel
{
    public DlgButton SendBtn;
    // shown once the invitations went out
    public GameObject SentNode;

    public override void OnInit()
    {
        base.OnInit();
        if (SendBtn != null)
        {
            SendBtn.SetOnClickCallback(OnSendClick);
        }
    }

    private void OnSendClick()
    {
        UEHostMarry marry = UEGlobal.GetHostMerry();
        if (marry != null && marry.CanDoMarryOp(true))
        {
            UEC2SCmd.SendInvitation();
        }
    }

    /// <summary>The invitations were mailed: the page shows them sent instead of the button.</summary>
    public void RefreshFirstState()
    {
        if (SendBtn != null)
        {
            SendBtn.gameObject.SetActive(false);
        }
        if (SentNode != null)
        {
            SentNode.SetActive(true);
        }
    }
}
