using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgArenaCombatLog: the members the code calls on it.
/// </summary>
public class DlgArenaCombatLog : DlgPanel
{
    public void RefreshUI(GNET.GetPvpladderRecord_Re pRe)
    {
        throw new NotImplementedException();
    }
}
