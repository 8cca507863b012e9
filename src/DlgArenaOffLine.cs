using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgArenaOffLine: the members the code calls on it.
/// </summary>
public class DlgArenaOffLine : DlgPanel
{
    public void RefreshChallengePlayers(GetPvpTopSpec_Re pRe)
    {
        throw new NotImplementedException();
    }

    public void RefreshChallengeTimes(object challenge_avaible, object charge_count, object challenge_count)
    {
        throw new NotImplementedException();
    }
}
