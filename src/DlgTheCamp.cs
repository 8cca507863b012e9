using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTheCamp: the members the code calls on it.
/// </summary>
public class DlgTheCamp : DlgPanel
{
    public void SetAwardState(object reward_level, UECampBattleMan.CAMP_PVE_AWARD_STATE arg1)
    {
        throw new NotImplementedException();
    }
}
