using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCampResult: the members the code calls on it.
/// </summary>
public class DlgCampResult : DlgPanel
{
    public void SetWinCamp(UECampBattleMan.CAMP_ENUM arg0)
    {
        throw new NotImplementedException();
    }
}
