using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league's daily welfare: a row per caste (DlgLeagueWelfareCell); asks the server for the
/// host's state when shown, and its reply redraws it.
/// </summary>
public class DlgLeagueWelfare : DlgPanel
{
    public DlgScrollView _welfareList;

    private List<UESkillLeagueMan.LeagueWelfare> mWelfares = new List<UESkillLeagueMan.LeagueWelfare>();

    public override void OnShow()
    {
        base.OnShow();
        UEC2SCmd.GetLeagueSkillItemInfo();
        Refresh();
    }

    public void Refresh()
    {
        UESkillLeagueMan man = UEGlobal.GetSkillLeagueMan();
        mWelfares = man != null ? man.GetLeagueWelfares() : new List<UESkillLeagueMan.LeagueWelfare>();
        if (_welfareList != null)
        {
            _welfareList.Init(mWelfares.Count, OnCreateCell, null);
            _welfareList.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        DlgLeagueWelfareCell welfareCell = cell as DlgLeagueWelfareCell;
        if (welfareCell != null && index >= 0 && index < mWelfares.Count)
        {
            welfareCell.Init(mWelfares[index]);
        }
    }
}
