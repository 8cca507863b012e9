/*
 * Renders one page of the league directory and lets the player page through it and apply to a
 * league. Init is the entry point: it replaces mLeagues with a copy of the received page, records
 * the page number and total, and rebuilds the list. The cell callbacks then index mLeagues. The
 * page buttons only send a request for the neighbouring page. What is shown changes only when Init
 * is called again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// A page of the league list (GetLeagueBasicInfoList_Re): name, level and member count of each;
/// choosing one applies to join it; the page buttons ask for the pages around.
/// </summary>
public class DlgLeagueJoin : DlgPanel
{
    public DlgScrollView _leagueList;
    public UILabel _pageLabel;
    public DlgButton _prevBtn;
    public DlgButton _nextBtn;

    private List<LeagueBasicInfo> mLeagues = new List<LeagueBasicInfo>();
    private uint mPageNum;
    private uint mPageTotal;

    public override void OnInit()
    {
        base.OnInit();
        if (_prevBtn != null)
        {
            _prevBtn.SetOnClickCallback(OnPrevClick);
        }
        if (_nextBtn != null)
        {
            _nextBtn.SetOnClickCallback(OnNextClick);
        }
    }

    public void Init(GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueBasicInfo> leagues, uint pageNum, uint pageTotal)
    {
        // The list is copied, so a null page gives an empty list rather than a null one.
        mLeagues = leagues != null ? new List<LeagueBasicInfo>(leagues) : new List<LeagueBasicInfo>();
        mPageNum = pageNum;
        mPageTotal = pageTotal;
        if (_pageLabel != null)
        {
            // Page numbers are zero-based and the total is floored at 1. For example, pageNum 0
            // with pageTotal 0 shows "1/1".
            _pageLabel.text = (pageNum + 1) + "/" + Math.Max(pageTotal, 1u);
        }
        if (_leagueList != null)
        {
            _leagueList.Init(mLeagues.Count, OnCreateCell, OnSelectCell);
            _leagueList.UpdateView();
        }
    }

    /// <summary>Applies to join the league shown at index.</summary>
    public void Apply(int index)
    {
        // An index outside the current page is ignored.
        if (index >= 0 && index < mLeagues.Count)
        {
            UEC2SDlv.ApplyJoinLeague(mLeagues[index].league_id);
        }
    }

    private void OnSelectCell(DlgGridCell cell, int index)
    {
        Apply(index);
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mLeagues.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            LeagueBasicInfo info = mLeagues[index];
            // A row reads as name, level and member count separated by spaces, for example "name 5
            // 20".
            label.text = UEDataUtil.UnmarshalString(info.name) + " " + info.level + " " + info.member_count;
        }
    }

    private void OnPrevClick()
    {
        // mPageNum is unsigned, so this check keeps mPageNum - 1 from wrapping around at page 0.
        if (mPageNum > 0)
        {
            UEC2SDlv.GetLeaguesList(mPageNum - 1);
        }
    }

    private void OnNextClick()
    {
        // With mPageNum 2 and mPageTotal 3, no request goes out, because page 2 is the last one.
        if (mPageNum + 1 < mPageTotal)
        {
            UEC2SDlv.GetLeaguesList(mPageNum + 1);
        }
    }
}
