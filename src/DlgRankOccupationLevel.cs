using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgRankOccupationLevel: the members the code calls on it.
/// </summary>
public class DlgRankOccupationLevel : DlgPanel
{
    public void HandleRankingData(GNET.GetIntimeTop_Re pRe)
    {
        throw new NotImplementedException();
    }
}
