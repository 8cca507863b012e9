using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeAuctionFilterBuyhelp: the members the code calls on it.
/// </summary>
public class DlgHomeAuctionFilterBuyhelp : DlgPanel
{
}
