/*
 * Lists the host league's pending join applications in a scroll list. SetData copies them from the
 * league detail into mApplies, and the cell callbacks index that list. OnShow first renders what
 * is already held, then asks the league manager for the page stored in Page. SetData last took
 * that page from the league's ApplyPageNow. Tapping a row approves that applicant. The refuse-all
 * button is wired straight to LeagueRefuseAllApply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// The applications to join the host's league, a page at a time: name and level of each.
/// </summary>
public class DlgLeagueApplyList : DlgPanel
{
    public DlgScrollView _applyList;
    public DlgButton _refuseAllBtn;

    // page of the apply list shown
    public int Page;

    /// <summary>
    /// This is a copy, so the list the cells index stays fixed until the next SetData, even if the
    /// league detail changes underneath.
    /// </summary>
    private List<LeagueApplyInfo> mApplies = new List<LeagueApplyInfo>();

    public override void OnInit()
    {
        base.OnInit();
        if (_refuseAllBtn != null)
        {
            _refuseAllBtn.SetOnClickCallback(UEC2SDlv.LeagueRefuseAllApply);
        }
    }

    /// <summary>A row takes that applicant into the league.</summary>
    private void OnSelectApplyCell(DlgGridCell cell, int index)
    {
        // Out-of-range indexes are ignored instead of throwing.
        if (index >= 0 && index < mApplies.Count)
        {
            UEC2SDlv.LeagueAuditApply(mApplies[index].roleid, true);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // The cached applications are shown first, and the request for Page is sent after them.
        SetData();
        if (UEGlobal.GetLeagueMan() != null)
        {
            UEGlobal.GetLeagueMan().RequestLeagueApplyList(Page);
        }
    }

    public void SetData()
    {
        UELeague league = UEGlobal.GetHostLeague();
        UELeagueDetail detail = league != null ? league.GetDetail() : null;
        mApplies = detail != null ? new List<LeagueApplyInfo>(detail.GetLeagueApplyList()) : new List<LeagueApplyInfo>();
        if (league != null)
        {
            // Page follows the league's current page, so the next OnShow asks for that same page
            // again.
            Page = (int)league.ApplyPageNow;
        }
        if (_applyList != null)
        {
            _applyList.Init(mApplies.Count, OnCreateApplyCell, OnSelectApplyCell);
            _applyList.UpdateView();
        }
    }

    private void OnCreateApplyCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mApplies.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            LeagueApplyInfo apply = mApplies[index];
            // Each row's first label gets the name and the level separated by a space, for example
            // "name 30".
            label.text = UEDataUtil.UnmarshalString(apply.name) + " " + apply.level;
        }
    }
}
