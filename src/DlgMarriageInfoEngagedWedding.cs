using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engaged couple's wedding page: the wedding chosen and the broken engagement in progress;
/// its button chooses the wedding (the couple info's select-wedding sync refreshes the page).
/// </summary>
public class DlgMarriageInfoEngagedWedding : DlgPanel
{
    public UILabel SpouseNameLabel;
    public UILabel WedTypeLabel;
    // shown while the engagement waits to be broken off
    public GameObject RemoveFlag;
    public DlgButton SelectBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (SelectBtn != null)
        {
            SelectBtn.SetOnClickCallback(OnSelectClick);
        }
    }

    private void OnSelectClick()
    {
        UEHostMarry marry = UEGlobal.GetHostMerry();
        if (marry != null && marry.CanDoMarryOp(true))
        {
            UEC2SCmd.SelectWedding();
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public void Refresh()
    {
        UEHostMarry marry = UEGlobal.GetHostMerry();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (marry == null || host == null)
            return;
        if (SpouseNameLabel != null)
        {
            SpouseNameLabel.text = marry.GetSpouseName();
        }
        if (WedTypeLabel != null)
        {
            WedTypeLabel.text = marry.GetHostWedTypeName();
        }
        if (RemoveFlag != null)
        {
            RemoveFlag.SetActive(host.MarriageState == UEPlayerDef.MARRIAGE_STATE.REMOVE_ENGAGED);
        }
    }
}
