using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The marriage page of a single host: it proposes to the player the host has selected, through
/// the engagement dialog on the sender's side (DlgMarryEngaged).
/// </summary>
public class DlgMarriageInfoSingle : DlgPanel
{
    public DlgButton EngageBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (EngageBtn != null)
        {
            EngageBtn.SetOnClickCallback(OnEngageClick);
        }
    }

    private void OnEngageClick()
    {
        UEHostMarry marry = UEGlobal.GetHostMerry();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (marry == null || host == null)
        {
            return;
        }
        long target = host.GetSelTarget();
        if (!marry.CanEngaged(target, true))
        {
            return;
        }
        DlgMarryEngaged dlg = UEGlobal.GetUIMan().OpenDialog<DlgMarryEngaged>();
        if (dlg != null)
        {
            dlg.SetInfo(true, target);
        }
        Close();
    }
}
