using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgRankServentFightPoint: the members the code calls on it.
/// </summary>
public class DlgRankServentFightPoint : DlgPanel
{
    public void HandleRankingData(GNET.GetIntimeTop_Re pRe)
    {
        throw new NotImplementedException();
    }
}
