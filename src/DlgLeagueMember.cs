using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgLeagueMember: the members the code calls on it.
/// </summary>
public class DlgLeagueMember : DlgPanel
{
    public void SetData()
    {
        throw new NotImplementedException();
    }

    public int Page;

    public void OnCasteChanged(object roleid, int arg1)
    {
        throw new NotImplementedException();
    }

    public void OnMemberChanged(object member_info)
    {
        throw new NotImplementedException();
    }

    public void OnAccuseDataRe(LeagueImpeachApply_Re leagueImpeachApply_Re)
    {
        throw new NotImplementedException();
    }
}
