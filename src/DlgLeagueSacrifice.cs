using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league sacrifice: the altars are asked of the server when shown; the button makes the host's
/// sacrifice.
/// </summary>
public class DlgLeagueSacrifice : DlgPanel
{
    public DlgButton _sacrificeBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_sacrificeBtn != null)
        {
            _sacrificeBtn.SetOnClickCallback(UEC2SCmd.Sacrifice);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UEC2SCmd.GetSacrificeData();
    }
}
