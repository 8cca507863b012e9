using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgRankMilitaryTitleFightPoint: the members the code calls on it.
/// </summary>
public class DlgRankMilitaryTitleFightPoint : DlgPanel
{
    public void HandleRankingData(GNET.GetIntimeTop_Re pRe)
    {
        throw new NotImplementedException();
    }
}
