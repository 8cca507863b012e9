using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgPKWatch: the members the code calls on it.
/// </summary>
public class DlgPKWatch : DlgPanel
{
    public void UpdateTeamList(UEPKWatchMan.PK_TEAM team)
    {
        throw new NotImplementedException();
    }

    public void RefreshMember(UEPKWatchMan.PK_TEAM team, long roleid)
    {
        throw new NotImplementedException();
    }

    public void Clear()
    {
        throw new NotImplementedException();
    }
}
