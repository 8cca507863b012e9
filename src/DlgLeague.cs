using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgLeague: the members the code calls on it.
/// </summary>
public class DlgLeague : DlgPanel
{
    public void SetData()
    {
        throw new NotImplementedException();
    }

    public void SetAnnounce(object arg0)
    {
        throw new NotImplementedException();
    }

    public void SetName(object arg0)
    {
        throw new NotImplementedException();
    }

    public void OnAccuseDataRe(LeagueImpeachApply_Re leagueImpeachApply_Re)
    {
        throw new NotImplementedException();
    }
}
