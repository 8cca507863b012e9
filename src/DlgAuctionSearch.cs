using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgAuctionSearch: the members the code calls on it.
/// </summary>
public class DlgAuctionSearch : DlgPanel
{
}
