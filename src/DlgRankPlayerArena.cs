using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgRankPlayerArena: the members the code calls on it.
/// </summary>
public class DlgRankPlayerArena : DlgPanel
{
    public void HandleRankingData(GNET.GetIntimeTop_Re pRe)
    {
        throw new NotImplementedException();
    }
}
