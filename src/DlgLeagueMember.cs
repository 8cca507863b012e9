using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;
using GNET.Rpcdata;

/// <summary>
/// The member list of the host's league, a page at a time (GetLeagueMemberInfo_Re fills it):
/// name and caste of each member; the impeach button shows while the chairman may be impeached.
/// </summary>
public class DlgLeagueMember : DlgPanel
{
    public DlgScrollView _memberList;
    public DlgButton _impeachBtn;

    // page of the member list shown
    public int Page;

    private List<LeagueMemberInfo> mMembers = new List<LeagueMemberInfo>();

    public List<LeagueMemberInfo> GetMembers()
    {
        return mMembers;
    }

    public override void OnShow()
    {
        base.OnShow();
        SetData();
        if (UEGlobal.GetLeagueMan() != null)
        {
            UEGlobal.GetLeagueMan().RequestLeagueMemberList(Page);
        }
    }

    public void SetData()
    {
        UELeague league = UEGlobal.GetHostLeague();
        UELeagueDetail detail = league != null ? league.GetDetail() : null;
        mMembers = detail != null ? new List<LeagueMemberInfo>(detail.GetMembers()) : new List<LeagueMemberInfo>();
        if (league != null)
        {
            Page = (int)league.MemberPageNow;
        }
        if (_memberList != null)
        {
            _memberList.Init(mMembers.Count, OnCreateMemberCell, null);
            _memberList.UpdateView();
        }
    }

    private void OnCreateMemberCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mMembers.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            LeagueMemberInfo member = mMembers[index];
            label.text = UEDataUtil.UnmarshalString(member.name) + " " + UELeagueUtils.GetCasteName(member.caste);
        }
    }

    public void OnCasteChanged(object roleid, int arg1)
    {
        SetData();
    }

    public void OnMemberChanged(object member_info)
    {
        SetData();
    }

    public void OnAccuseDataRe(LeagueImpeachApply_Re leagueImpeachApply_Re)
    {
        if (_impeachBtn != null && leagueImpeachApply_Re != null)
        {
            _impeachBtn.Show(leagueImpeachApply_Re.can_impeach != 0 && leagueImpeachApply_Re.impeached == 0);
        }
    }
}
