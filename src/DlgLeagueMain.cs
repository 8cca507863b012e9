/*
 * Hosts the league's main window: a two-tab switch between the league page and the members page,
 * plus a row of buttons that each open another league dialog. Each tab is a separate dialog,
 * opened and closed through the UI manager. mCurTab remembers the chosen tab so that showing the
 * window again resumes it. OnClose closes both tab dialogs and resets mCurTab to -1, so the next
 * show starts on the league tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's league: a tab for the league page (DlgLeague) and one for its members
/// (DlgLeagueMemberMain: members and applications); its buttons open the league's other pages.
/// </summary>
public class DlgLeagueMain : DlgPanel
{
    public const int TAB_LEAGUE = 0;
    public const int TAB_MEMBER = 1;

    public DlgTabView _gridViewTab;
    public DlgButton _infoBtn;
    public DlgButton _donationBtn;
    public DlgButton _activityBtn;
    public DlgButton _sacrificeBtn;
    public DlgButton _bossBtn;
    public DlgButton _welfareBtn;
    public DlgButton _powerBtn;
    public DlgButton _recordBtn;
    public DlgButton _warBtn;
    public DlgButton _rankBtn;
    public DlgButton _dinnerBtn;

    /// <summary>
    /// -1 means no tab has been chosen yet, and OnShow then falls back to TAB_LEAGUE.
    /// </summary>
    private int mCurTab = -1;

    public override void OnInit()
    {
        base.OnInit();
        if (_gridViewTab != null)
        {
            _gridViewTab.Init(new string[] { UEGlobal.GetString("LEAGUE_TAB_INFO"), UEGlobal.GetString("LEAGUE_TAB_MEMBER") }, OnSelectTab);
        }
        OpenOnClick<DlgLeagueInfoMain>(_infoBtn);
        OpenOnClick<DlgLeagueDonation>(_donationBtn);
        OpenOnClick<DlgLeagueSacrifice>(_sacrificeBtn);
        OpenOnClick<DlgLeagueBoss>(_bossBtn);
        OpenOnClick<DlgLeagueWelfare>(_welfareBtn);
        OpenOnClick<DlgLeaguePower>(_powerBtn);
        OpenOnClick<DlgLeagueRecord>(_recordBtn);
        OpenOnClick<DlgLeagueWar>(_warBtn);
        OpenOnClick<DlgLeagueRank>(_rankBtn);
        OpenOnClick<DlgLeagueDinner>(_dinnerBtn);
        if (_activityBtn != null)
        {
            // DlgLeagueActivity is a DlgChild, so it is fetched with GetDialog and shown directly
            // instead of going through OpenOnClick.
            _activityBtn.SetOnClickCallback(() => GetDialog<DlgLeagueActivity>().Show());
        }
    }

    private static void OpenOnClick<T>(DlgButton btn) where T : DlgPanel
    {
        if (btn != null)
        {
            // Each call's lambda opens its own dialog type T. It passes false, the same as the tab
            // switch does.
            btn.SetOnClickCallback(() => UEGlobal.GetUIMan().OpenDialog<T>(false));
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Showing the window again reopens whichever tab was last chosen.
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
        // The tab is recorded before switching, so a later OnShow returns to it.
        mCurTab = index;
        if (index == TAB_MEMBER)
        {
            // The other tab's dialog is closed first, so only one page shows at a time.
            UEGlobal.GetUIMan().CloseDialog<DlgLeague>();
            UEGlobal.GetUIMan().OpenDialog<DlgLeagueMemberMain>(false);
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeagueMemberMain>();
            DlgLeague page = UEGlobal.GetUIMan().OpenDialog<DlgLeague>(false);
            if (page != null)
            {
                // SetData runs here as well as in DlgLeague's own OnShow, refreshing the page's
                // figures from the host league.
                page.SetData();
            }
        }
    }
}
