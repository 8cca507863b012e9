using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league dinner: the button donates to it.
/// </summary>
public class DlgLeagueDinner : DlgPanel
{
    public DlgButton _donateBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_donateBtn != null)
        {
            _donateBtn.SetOnClickCallback(UEC2SCmd.LeagueDinnerDonate);
        }
    }
}
