using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// The rights of each caste of the host's league (LeagueModifyRights_Re redraws it): a row per
/// caste with its name and rights mask.
/// </summary>
public class DlgLeaguePower : DlgPanel
{
    public DlgScrollView _rightsList;
    public DlgButton _saveBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_saveBtn != null)
        {
            _saveBtn.SetOnClickCallback(OnSaveClick);
        }
    }

    /// <summary>The rights shown are sent as the league's rights.</summary>
    private void OnSaveClick()
    {
        GNET.Common.RpcDataVector<LeagueRightsInfo> rights = new GNET.Common.RpcDataVector<LeagueRightsInfo>();
        rights.AddRange(mRights);
        UEC2SDlv.LeaguePrivilege(rights);
    }

    private List<LeagueRightsInfo> mRights = new List<LeagueRightsInfo>();

    public List<LeagueRightsInfo> GetRights()
    {
        return mRights;
    }

    public override void OnShow()
    {
        base.OnShow();
        SetData();
    }

    public void SetData()
    {
        UELeague league = UEGlobal.GetHostLeague();
        UELeagueDetail detail = league != null ? league.GetDetail() : null;
        LeagueInfo info = detail != null ? detail.GetLeagueInfo() : null;
        mRights = info != null && info.rights != null ? new List<LeagueRightsInfo>(info.rights) : new List<LeagueRightsInfo>();
        if (_rightsList != null)
        {
            _rightsList.Init(mRights.Count, OnCreateCell, null);
            _rightsList.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mRights.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            label.text = UELeagueUtils.GetCasteName(mRights[index].caste) + " " + mRights[index].rights;
        }
    }
}
