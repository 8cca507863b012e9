using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 3v3 ticket: bought from the server (cmd 75); the server's ticket state closes it.
/// </summary>
public class DlgArena3V3Ticket : DlgPanel
{
    public DlgButton _buyBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_buyBtn != null)
        {
            _buyBtn.SetOnClickCallback(UEC2SCmd.PayArenaTicket);
        }
    }
}
