using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league's own pages: the league page (DlgLeague) and the league skill page
/// (DlgLeagueSkill, where the day's welfare is taken: its tab carries the welfare red point).
/// </summary>
public class DlgLeagueInfoMain : DlgPanel
{
    public const int TAB_INFO = 0;
    public const int TAB_SKILL = 1;

    public DlgTabView _gridViewTab;

    public override void OnInit()
    {
        base.OnInit();
        if (_gridViewTab != null)
        {
            _gridViewTab.Init(new string[] { UEGlobal.GetString("LEAGUE_TAB_INFO"), UEGlobal.GetString("LEAGUE_TAB_SKILL") }, OnSelectTab);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        ShowTab(TAB_INFO);
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgLeague>();
        UEGlobal.GetUIMan().CloseDialog<DlgLeagueSkill>();
    }

    /// <summary>The tab button of the skill page.</summary>
    public DlgButton GetSkillTab()
    {
        DlgGridCell cell = _gridViewTab != null ? _gridViewTab.GetCell(TAB_SKILL) : null;
        return cell != null ? UEMonoTools.GetComponentInChildren<DlgButton>(cell.gameObject, true, true) : null;
    }

    private void OnSelectTab(DlgGridCell cell, int index)
    {
        ShowTab(index);
    }

    private void ShowTab(int index)
    {
        if (index == TAB_SKILL)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeague>();
            UEGlobal.GetUIMan().OpenDialog<DlgLeagueSkill>(false);
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeagueSkill>();
            UEGlobal.GetUIMan().OpenDialog<DlgLeague>(false);
        }
    }
}
