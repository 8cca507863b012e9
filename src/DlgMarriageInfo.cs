using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The married host's page: the spouse, the wedding and the divorce in progress.
/// </summary>
public class DlgMarriageInfo : DlgPanel
{
    public UILabel SpouseNameLabel;
    public UILabel WedTypeLabel;
    // shown while a divorce waits for its confirmation
    public GameObject DivorceFlag;

    public override void OnShow()
    {
        base.OnShow();
        RefreshMarryState();
    }

    public void RefreshMarryState()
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
        if (DivorceFlag != null)
        {
            DivorceFlag.SetActive(host.MarriageState == UEPlayerDef.MARRIAGE_STATE.INDIVORCE);
        }
    }
}
