using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeNew: the members the code calls on it.
/// </summary>
public class DlgHomeNew : DlgPanel
{
    public void OnHouseInfoReceive(UEGSS2CHomeGetHouseInfoRE cmd)
    {
        throw new NotImplementedException();
    }

    public void OnQueryMsgReceive(GNET.HomeAnnouncementQuery_Re resp)
    {
        throw new NotImplementedException();
    }
}
