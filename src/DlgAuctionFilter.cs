using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgAuctionFilter: the members the code calls on it.
/// </summary>
public class DlgAuctionFilter : DlgPanel
{
    public void CheckAuctionMail()
    {
        throw new NotImplementedException();
    }
}
