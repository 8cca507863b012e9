using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The break page of DlgHorcrux: the horcrux's stage and break chance, the break button (the
/// break request) and wielding it.
/// </summary>
public class DlgHorcruxBreakChild : DlgChild
{
    public UILabel NameLabel;
    public UILabel StageLabel;
    public UILabel BreakProLabel;
    public DlgButton BreakBtn;
    public DlgButton ActiveBtn;
    public DlgButton UnActiveBtn;
    public GameObject FailNode;         // shown after a failed break

    private UIDataHorcrux mUIData;

    public override void OnInit()
    {
        base.OnInit();
        if (BreakBtn != null)
        {
            BreakBtn.SetOnClickCallback(OnBreakClick);
        }
        if (ActiveBtn != null)
        {
            ActiveBtn.SetOnClickCallback(() => { if (mUIData != null) UEC2SCmd.HorcruxActive(mUIData.tid, true); });
        }
        if (UnActiveBtn != null)
        {
            UnActiveBtn.SetOnClickCallback(() => { if (mUIData != null) UEC2SCmd.HorcruxActive(mUIData.tid, false); });
        }
    }

    // the host's state of the horcrux shown; null when locked
    UnlockHorInfo GetInfo()
    {
        UEHostHorcrux horMan = UEGlobal.GetHostHorcruxMan();
        return horMan != null && mUIData != null ? horMan.GetUnlockHorInfoById(mUIData.tid) : null;
    }

    public void ResetHorcruxInfo(UIDataHorcrux curUIData)
    {
        mUIData = curUIData;
        UnlockHorInfo info = GetInfo();
        if (NameLabel != null)
        {
            NameLabel.text = curUIData != null ? curUIData.name : string.Empty;
        }
        if (StageLabel != null)
        {
            StageLabel.text = info != null ? UIUtility.GetLevelText(info.HorcruxStage) : string.Empty;
        }
        if (BreakProLabel != null)
        {
            BreakProLabel.text = info != null ? info.breakPro + "%" : string.Empty;
        }
        if (FailNode != null)
        {
            FailNode.SetActive(false);
        }
        if (BreakBtn != null)
        {
            BreakBtn.SetEnable(info != null && info.CheckBreak(false), true);
        }
        RefreshActive();
    }

    /// <summary>
    /// The server's answer to a break of the horcrux shown: shown anew, with the failure mark when
    /// it failed.
    /// </summary>
    public void BreakRe(uint horcruxId, bool success)
    {
        if (mUIData == null || mUIData.tid != horcruxId)
        {
            return;
        }
        ResetHorcruxInfo(mUIData);
        if (FailNode != null)
        {
            FailNode.SetActive(!success);
        }
    }

    /// <summary>
    /// Wield is offered from the horcrux's active stage on; put away while it is the wielded one.
    /// </summary>
    public void RefreshActive()
    {
        UEHostHorcrux horMan = UEGlobal.GetHostHorcruxMan();
        UnlockHorInfo info = GetInfo();
        HORCRUX_CONFIG config = mUIData != null ? UEHostHorcrux.GetHorcruxConfig(mUIData.tid) : null;
        bool canWield = horMan != null && info != null && config != null && info.HorcruxStage >= config.activeStage;
        bool wielded = canWield && horMan.GetActiveHorcruxId() == mUIData.tid;
        if (ActiveBtn != null)
        {
            ActiveBtn.Show(canWield && !wielded);
        }
        if (UnActiveBtn != null)
        {
            UnActiveBtn.Show(wielded);
        }
    }

    void OnBreakClick()
    {
        UnlockHorInfo info = GetInfo();
        if (info != null && info.CheckBreak(true))
        {
            UEC2SCmd.HorcruxBreak(mUIData.tid);
        }
    }
}
