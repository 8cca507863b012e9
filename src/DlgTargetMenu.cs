using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu of the host's selected target: a duel asked of that player, or asking to join their team.
/// </summary>
public class DlgTargetMenu : DlgPanel
{
    public DlgButton _duelBtn;
    public DlgButton _teamApplyBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_duelBtn != null)
        {
            _duelBtn.SetOnClickCallback(OnDuelClick);
        }
        if (_teamApplyBtn != null)
        {
            _teamApplyBtn.SetOnClickCallback(OnTeamApplyClick);
        }
    }

    private void OnTeamApplyClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.GetSelTarget() != 0)
        {
            UEC2SDlv.TeamApply(host.GetSelTarget());
        }
        Close();
    }

    private void OnDuelClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.GetSelTarget() != 0)
        {
            UEC2SCmd.CmdDuelRequest(host.GetSelTarget());
        }
        Close();
    }
}
