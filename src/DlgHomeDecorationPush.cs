using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The button shown in the host's own house that starts decorating it (the server's answer opens
/// DlgHomeDecoration).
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
}
