using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueApplyList: the members the code calls on it.
/// </summary>
public class DlgLeagueApplyList : DlgPanel
{
    public void SetData()
    {
        throw new NotImplementedException();
    }

    public int Page;
}
