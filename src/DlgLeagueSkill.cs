using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueSkill: the members the code calls on it.
/// </summary>
public class DlgLeagueSkill : DlgPanel
{
    public void PlayUpgradeEffect(object skill_id)
    {
        throw new NotImplementedException();
    }

    public void UpdateShow(bool arg0)
    {
        throw new NotImplementedException();
    }

    public DlgButton GetLeagueWelfareBtn;
}
