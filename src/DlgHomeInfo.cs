using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeInfo: the members the code calls on it.
/// </summary>
public class DlgHomeInfo : DlgPanel
{
    public DlgButton msgBtn;

    public void OnUpdateMsgReceive(object resp)
    {
        throw new NotImplementedException();
    }

    public void OnQueryMsgReceive(GNET.HomeAnnouncementQuery_Re resp)
    {
        throw new NotImplementedException();
    }

    public void OnVisitSettingMsgReceive(object resp)
    {
        throw new NotImplementedException();
    }

    public void OnMainTainInfoUpdate(object resp)
    {
        throw new NotImplementedException();
    }

    public void UpdateHostHomeInfo()
    {
        throw new NotImplementedException();
    }

    public void OnMainTainChangeMoneyRe(UEGSS2CHomeMainTainChangeMoneyRe cmd)
    {
        throw new NotImplementedException();
    }
}
