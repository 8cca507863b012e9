using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeAuctionFilterBuy: the members the code calls on it.
/// </summary>
public class DlgHomeAuctionFilterBuy : DlgPanel
{
    public void SetHomeAllHouseData(UEGSS2CHomeGetAllHouseInfoRe cmd)
    {
        throw new NotImplementedException();
    }

    public void ReFresh()
    {
        throw new NotImplementedException();
    }

    public void SetHomeAllHouseData(UEGSS2CHomeInvertoryQueryRe cmd)
    {
        throw new NotImplementedException();
    }
}
