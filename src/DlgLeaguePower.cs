using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// The rights of the host's league (LeagueModifyRights_Re redraws it): a row per power of UIData
/// LeaguePower, its name and a check per caste (chairman to reserve) showing whether that caste's
/// rights hold the power; a power's id is its bit in a caste's rights mask (LEAGUE_RIGHTS).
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

    /// <summary>The rights as toggled are sent as the league's rights.</summary>
    private void OnSaveClick()
    {
        GNET.Common.RpcDataVector<LeagueRightsInfo> rights = new GNET.Common.RpcDataVector<LeagueRightsInfo>();
        rights.AddRange(mRights);
        UEC2SDlv.LeaguePrivilege(rights);
    }

    private List<LeagueRightsInfo> mRights = new List<LeagueRightsInfo>();
    private List<UIDataLeaguePower> mPowers = new List<UIDataLeaguePower>();

    public List<LeagueRightsInfo> GetRights()
    {
        return mRights;
    }

    public override void OnShow()
    {
        base.OnShow();
        SetData();
    }

    /// <summary>A copy of the league's rights, so toggles change nothing until saved.</summary>
    public void SetData()
    {
        UELeague league = UEGlobal.GetHostLeague();
        UELeagueDetail detail = league != null ? league.GetDetail() : null;
        LeagueInfo info = detail != null ? detail.GetLeagueInfo() : null;
        mRights = new List<LeagueRightsInfo>();
        if (info != null && info.rights != null)
        {
            for (int i = 0; i < info.rights.Count; i++)
            {
                mRights.Add((LeagueRightsInfo)info.rights[i].Clone());
            }
        }
        mPowers = UEGlobal.GetUIDataMan().GetDataList<UIDataLeaguePower>(UIDataType.LeaguePower) ?? new List<UIDataLeaguePower>();
        if (_rightsList != null)
        {
            _rightsList.Init(mPowers.Count, OnCreateCell, null);
            _rightsList.UpdateView();
        }
    }

    /// <summary>Cell component 0 is the power's name, 1 to 5 the checks of castes 1 to 5.</summary>
    private void OnCreateCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mPowers.Count)
        {
            return;
        }
        UIDataLeaguePower power = mPowers[index];
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label != null)
        {
            label.text = power.name;
        }
        for (byte caste = (byte)LEAGUE_CASTES.CASTE_CHAIRMAN; caste <= (byte)LEAGUE_CASTES.CASTE_RESERVE; caste++)
        {
            DlgCheckBox check = cell.GetCellComponent<DlgCheckBox>(caste);
            if (check != null)
            {
                byte checkCaste = caste;
                check.SetChecked((GetCasteRights(caste) & power.id) != 0, false);
                check.SetOnCheckCallback(isChecked => SetCasteRight(checkCaste, power.id, isChecked));
            }
        }
    }

    private int GetCasteRights(byte caste)
    {
        LeagueRightsInfo info = mRights.Find(r => r.caste == caste);
        return info != null ? info.rights : 0;
    }

    /// <summary>Sets or clears the power's bit in the caste's rights, adding the caste when missing.</summary>
    private void SetCasteRight(byte caste, int right, bool isChecked)
    {
        LeagueRightsInfo info = mRights.Find(r => r.caste == caste);
        if (info == null)
        {
            info = new LeagueRightsInfo { caste = caste };
            mRights.Add(info);
        }
        info.rights = isChecked ? (info.rights | right) : (info.rights & ~right);
    }
}
