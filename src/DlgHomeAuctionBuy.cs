using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeAuctionBuy: the members the code calls on it.
/// </summary>
public class DlgHomeAuctionBuy : DlgPanel
{
    public void SetInfo(HOME_CONFIG homeconfig, object world_id)
    {
        throw new NotImplementedException();
    }

    public void SetPrice(int auction_base_price)
    {
        throw new NotImplementedException();
    }
}
