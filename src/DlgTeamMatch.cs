using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTeamMatch: the members the code calls on it.
/// </summary>
public class DlgTeamMatch : DlgPanel
{
    public void RefreshDungeonInfo()
    {
        throw new NotImplementedException();
    }

    public void RefreshMemberState()
    {
        throw new NotImplementedException();
    }

    public void RefreshBtnState()
    {
        throw new NotImplementedException();
    }
}
