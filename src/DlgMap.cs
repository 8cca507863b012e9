using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMap: the members the code calls on it.
/// </summary>
public class DlgMap : DlgPanel
{
    public void RefreshEnemy(GNET.Common.RpcDataVector<GNET.Rpcdata.EnemyInfo> enemies)
    {
        throw new NotImplementedException();
    }

    public void RefreshLine(GNET.Common.RpcDataVector<GNET.Rpcdata.LineInfo> lines)
    {
        throw new NotImplementedException();
    }
}
