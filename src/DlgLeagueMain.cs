using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's league: a tab for the league page (DlgLeague) and one for its members
/// (DlgLeagueMemberMain: members and applications).
/// </summary>
public class DlgLeagueMain : DlgPanel
{
    public const int TAB_LEAGUE = 0;
    public const int TAB_MEMBER = 1;

    public DlgTabView _gridViewTab;

    private int mCurTab = -1;

    public override void OnInit()
    {
        base.OnInit();
        if (_gridViewTab != null)
        {
            _gridViewTab.Init(new string[] { UEGlobal.GetString("LEAGUE_TAB_INFO"), UEGlobal.GetString("LEAGUE_TAB_MEMBER") }, OnSelectTab);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        ShowTab(mCurTab < 0 ? TAB_LEAGUE : mCurTab);
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgLeague>();
        UEGlobal.GetUIMan().CloseDialog<DlgLeagueMemberMain>();
        mCurTab = -1;
    }

    /// <summary>The tab button of the league page (its red point shows welfare to take).</summary>
    public DlgButton GetLeagueTab()
    {
        DlgGridCell cell = _gridViewTab != null ? _gridViewTab.GetCell(TAB_LEAGUE) : null;
        return cell != null ? UEMonoTools.GetComponentInChildren<DlgButton>(cell.gameObject, true, true) : null;
    }

    private void OnSelectTab(DlgGridCell cell, int index)
    {
        ShowTab(index);
    }

    private void ShowTab(int index)
    {
        mCurTab = index;
        if (index == TAB_MEMBER)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeague>();
            UEGlobal.GetUIMan().OpenDialog<DlgLeagueMemberMain>(false);
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeagueMemberMain>();
            DlgLeague page = UEGlobal.GetUIMan().OpenDialog<DlgLeague>(false);
            if (page != null)
            {
                page.SetData();
            }
        }
    }
}
