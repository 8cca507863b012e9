using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The button shown in the host's own house that starts decorating it (the server's answer opens
/// DlgHomeDecoration); it closes once the host is out of the home maps.
/// </summary>
public class DlgHomeDecorationPush : DlgPanel
{
    public DlgButton decorationBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (decorationBtn != null)
        {
            decorationBtn.SetOnClickCallback(UEC2SCmd.HomeBeginDecoration);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        UEHomeLandMan homeland = UEGlobal.GetHomelandMan();
        if (homeland == null || !homeland.IsInHomeInstance())
        {
            Close();
        }
    }
}
