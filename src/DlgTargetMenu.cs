using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu of the host's selected target: a duel asked of that player.
/// </summary>
public class DlgTargetMenu : DlgPanel
{
    public DlgButton _duelBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_duelBtn != null)
        {
            _duelBtn.SetOnClickCallback(OnDuelClick);
        }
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
