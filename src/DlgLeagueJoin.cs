using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueJoin: the members the code calls on it.
/// </summary>
public class DlgLeagueJoin : DlgPanel
{

    public void Init(GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueBasicInfo> leagues, uint pageNum, uint pageTotal)
    {
        throw new NotImplementedException();
    }
}
