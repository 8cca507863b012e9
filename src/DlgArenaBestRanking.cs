using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArenaBestRanking: the members the code calls on it.
/// </summary>
public class DlgArenaBestRanking : DlgPanel
{

    public void Init(int defenderRank, int bindCash)
    {
        throw new NotImplementedException();
    }
}
