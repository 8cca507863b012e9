using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgAuctionSortSetting: the members the code calls on it.
/// </summary>
public class DlgAuctionSortSetting : DlgPanel
{
}
