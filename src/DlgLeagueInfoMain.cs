using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueInfoMain: the members the code calls on it.
/// </summary>
public class DlgLeagueInfoMain : DlgPanel
{
    public DlgButton GetSkillTab()
    {
        throw new NotImplementedException();
    }
}
