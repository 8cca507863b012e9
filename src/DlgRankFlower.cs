using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgRankFlower: the members the code calls on it.
/// </summary>
public class DlgRankFlower : DlgPanel
{
    public void HandleRankingData(GNET.GetIntimeTop_Re pRe)
    {
        throw new NotImplementedException();
    }

    public void RequestCurPageData()
    {
        throw new NotImplementedException();
    }
}
