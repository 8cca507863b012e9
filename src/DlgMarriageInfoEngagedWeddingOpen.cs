using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engaged couple's page that opens the wedding: its button asks the server to marry the
/// couple (the answer opens DlgMarriageOpenReady).
/// </summary>
public class DlgMarriageInfoEngagedWeddingOpen : DlgPanel
{
    public UILabel WedTypeLabel;
    public DlgButton OpenBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (OpenBtn != null)
        {
            OpenBtn.SetOnClickCallback(OnOpenClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UEHostMarry marry = UEGlobal.GetHostMerry();
        if (WedTypeLabel != null && marry != null)
        {
            WedTypeLabel.text = marry.GetHostWedTypeName();
        }
    }

    private void OnOpenClick()
    {
        UEHostMarry marry = UEGlobal.GetHostMerry();
        if (marry != null && marry.CanDoMarryOp(true))
        {
            UEC2SCmd.GetMarried();
        }
    }
}
