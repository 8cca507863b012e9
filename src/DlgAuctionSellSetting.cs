using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgAuctionSellSetting: the members the code calls on it.
/// </summary>
public class DlgAuctionSellSetting : DlgPanel
{
}
