using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// The league page: name, level, member count and the inner announcement of the host's league;
/// the impeach button shows while the chairman may be impeached.
/// </summary>
public class DlgLeague : DlgPanel
{
    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public UILabel _memberNumLabel;
    public UILabel _announceLabel;
    public DlgButton _impeachBtn;

    public override void OnShow()
    {
        base.OnShow();
        SetData();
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

    public void SetAnnounce(object arg0)
    {
        if (_announceLabel != null)
        {
            _announceLabel.text = arg0 as string ?? string.Empty;
        }
    }

    public void SetName(object arg0)
    {
        if (_nameLabel != null)
        {
            _nameLabel.text = arg0 as string ?? string.Empty;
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
