using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league boss: its state comes with the host's league, asked again when shown.
/// </summary>
public class DlgLeagueBoss : DlgPanel
{
    public override void OnShow()
    {
        base.OnShow();
        UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
    }
}
