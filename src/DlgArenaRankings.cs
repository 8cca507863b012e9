using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgArenaRankings: the members the code calls on it.
/// </summary>
public class DlgArenaRankings : DlgPanel
{
    public void HandleRankingData(GNET.GetIntimeTop_Re pRe)
    {
        throw new NotImplementedException();
    }
}
