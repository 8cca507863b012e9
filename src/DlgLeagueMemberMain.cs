/*
 * Switches between two child dialogs, the member list and the join applications, keeping only one
 * of them open. Showing the panel always opens the member tab, picking a tab closes the other
 * child before opening its own, and closing the panel closes both children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The members' side of the league: a tab for the member list (DlgLeagueMember) and one for the
/// applications to join (DlgLeagueApplyList).
/// </summary>
public class DlgLeagueMemberMain : DlgPanel
{
    /// <summary>
    /// Tab indexes follow the order of the labels given to the tab view in OnInit.
    /// </summary>
    public const int TAB_MEMBER = 0;
    public const int TAB_APPLY = 1;

    public DlgTabView _gridViewTab;

    public override void OnInit()
    {
        base.OnInit();
        if (_gridViewTab != null)
        {
            _gridViewTab.Init(new string[] { UEGlobal.GetString("LEAGUE_TAB_MEMBER"), UEGlobal.GetString("LEAGUE_TAB_APPLY") }, OnSelectTab);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        ShowTab(TAB_MEMBER);
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgLeagueMember>();
        UEGlobal.GetUIMan().CloseDialog<DlgLeagueApplyList>();
    }

    private void OnSelectTab(DlgGridCell cell, int index)
    {
        ShowTab(index);
    }

    private void ShowTab(int index)
    {
        // Any index other than TAB_APPLY falls through to the member list.
        if (index == TAB_APPLY)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeagueMember>();
            UEGlobal.GetUIMan().OpenDialog<DlgLeagueApplyList>(false);
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeagueApplyList>();
            UEGlobal.GetUIMan().OpenDialog<DlgLeagueMember>(false);
        }
    }
}
