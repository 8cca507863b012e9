using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;
using GNET.Rpcdata;

/// <summary>
/// The member list of the host's league, a page at a time (GetLeagueMemberInfo_Re fills it):
/// name and caste of each member; the impeach button shows while the chairman may be impeached.
/// A row picks a member, whom the buttons promote a caste, expel, or hand the league over to;
/// the host may also resign the post or impeach the chairman.
/// </summary>
public class DlgLeagueMember : DlgPanel
{
    public DlgScrollView _memberList;
    public DlgButton _impeachBtn;
    public DlgButton _promoteBtn;
    public DlgButton _expelBtn;
    public DlgButton _demiseBtn;
    public DlgButton _resignBtn;

    // page of the member list shown
    public int Page;

    private List<LeagueMemberInfo> mMembers = new List<LeagueMemberInfo>();
    private LeagueMemberInfo mSelected;

    public override void OnInit()
    {
        base.OnInit();
        if (_impeachBtn != null)
        {
            _impeachBtn.SetOnClickCallback(UEC2SDlv.ApplyLeagueAccuse);
        }
        if (_resignBtn != null)
        {
            _resignBtn.SetOnClickCallback(UEC2SDlv.LeagueResign);
        }
        if (_promoteBtn != null)
        {
            _promoteBtn.SetOnClickCallback(OnPromoteClick);
        }
        if (_expelBtn != null)
        {
            _expelBtn.SetOnClickCallback(() => { if (mSelected != null) UEC2SDlv.LeagueExpel(mSelected.roleid); });
        }
        if (_demiseBtn != null)
        {
            _demiseBtn.SetOnClickCallback(() => { if (mSelected != null) UEC2SDlv.LeagueDemise(mSelected.roleid); });
        }
    }

    /// <summary>The member picked goes one caste up; the chairman's caste is only handed over.</summary>
    private void OnPromoteClick()
    {
        if (mSelected != null && mSelected.caste > (byte)LEAGUE_CASTES.CASTE_VICE_CHAIRMAN)
        {
            UEC2SDlv.LeagueCommission(mSelected.roleid, (byte)(mSelected.caste - 1));
        }
    }

    private void OnSelectMemberCell(DlgGridCell cell, int index)
    {
        mSelected = index >= 0 && index < mMembers.Count ? mMembers[index] : null;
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
        mSelected = mSelected != null ? mMembers.Find(m => m.roleid == mSelected.roleid) : null;
        if (league != null)
        {
            Page = (int)league.MemberPageNow;
        }
        if (_memberList != null)
        {
            _memberList.Init(mMembers.Count, OnCreateMemberCell, OnSelectMemberCell);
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

    public void OnCasteChanged(object roleid, int caste)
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
