using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgHomeAuctionFilter: the members the code calls on it.
/// </summary>
public class DlgHomeAuctionFilter : DlgPanel
{
    public void ReFreshWorldOpenCountDown(HomeWorldOpenCountDown_Re re)
    {
        throw new NotImplementedException();
    }

    public void ReFreshPage()
    {
        throw new NotImplementedException();
    }

    public void UpdateHouseInfo(UEGSS2CHomeAcutionRe cmd)
    {
        throw new NotImplementedException();
    }

    public void SetHomeAllHouseData(UEGSS2CHomeGetAllHouseInfoRe cmd)
    {
        throw new NotImplementedException();
    }

    public void UpdateHouseInfo(UEGSS2CHomeGetHouseInfoRE cmd)
    {
        throw new NotImplementedException();
    }
}
