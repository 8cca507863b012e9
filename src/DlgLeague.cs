using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// The league page: name, level, member count and the inner announcement of the host's league;
/// the impeach button shows while the chairman may be impeached (asked when shown). Its buttons
/// raise the league's level, set the announcement typed in, leave or dismiss the league, and
/// impeach the chairman.
/// </summary>
public class DlgLeague : DlgPanel
{
    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public UILabel _memberNumLabel;
    public UILabel _announceLabel;
    public DlgButton _impeachBtn;
    public DlgButton _levelUpBtn;
    public UIInput _announceInput;
    public DlgButton _announceBtn;
    public DlgButton _leaveBtn;
    public DlgButton _dismissBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_impeachBtn != null)
        {
            _impeachBtn.SetOnClickCallback(UEC2SDlv.ApplyLeagueAccuse);
        }
        if (_levelUpBtn != null)
        {
            _levelUpBtn.SetOnClickCallback(UEC2SDlv.LeagueLevelUp);
        }
        if (_announceBtn != null)
        {
            _announceBtn.SetOnClickCallback(OnAnnounceClick);
        }
        if (_leaveBtn != null)
        {
            _leaveBtn.SetOnClickCallback(UEC2SDlv.WithdrawLeague);
        }
        if (_dismissBtn != null)
        {
            _dismissBtn.SetOnClickCallback(UEC2SDlv.DismissLeague);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        SetData();
        UEC2SDlv.GetLeagueAccuseInfo();
    }

    private void OnAnnounceClick()
    {
        if (_announceInput != null && !string.IsNullOrEmpty(_announceInput.value))
        {
            UEC2SDlv.RequestLeagueAnnouce(UEGlobal.FilterBadWords(_announceInput.value));
        }
    }

    public void SetData()
    {
        UELeague league = UEGlobal.GetHostLeague();
        if (league == null)
        {
            return;
        }
        SetName(league.GetName());
        SetAnnounce(league.GetAnnounce_Inner());
        if (_levelLabel != null)
        {
            _levelLabel.text = league.GetLevel().ToString();
        }
        if (_memberNumLabel != null)
        {
            UELeagueDetail detail = league.GetDetail();
            int num = detail != null && detail.GetMembers().Count > league.MemberCount ? detail.GetMembers().Count : league.MemberCount;
            _memberNumLabel.text = num.ToString();
        }
    }

    public void SetAnnounce(object announce)
    {
        if (_announceLabel != null)
        {
            _announceLabel.text = announce as string ?? string.Empty;
        }
    }

    public void SetName(object name)
    {
        if (_nameLabel != null)
        {
            _nameLabel.text = name as string ?? string.Empty;
        }
    }

    /// <summary>Whether the host may impeach the chairman now (not while an impeachment runs).</summary>
    public void OnAccuseDataRe(LeagueImpeachApply_Re leagueImpeachApply_Re)
    {
        if (_impeachBtn != null && leagueImpeachApply_Re != null)
        {
            _impeachBtn.Show(leagueImpeachApply_Re.can_impeach != 0 && leagueImpeachApply_Re.impeached == 0);
        }
    }
}
