using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league war: the maps that can be fought for are asked of the server when shown.
/// </summary>
public class DlgLeagueWar : DlgPanel
{
    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetLeagueWarMapList();
    }
}
