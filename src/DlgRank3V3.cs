using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgRank3V3: the members the code calls on it.
/// </summary>
public class DlgRank3V3 : DlgPanel
{
    public void HandleRankingData(GNET.GetIntimeTop_Re pRe)
    {
        throw new NotImplementedException();
    }
}
