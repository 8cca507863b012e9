using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgAuctionSell: the members the code calls on it.
/// </summary>
public class DlgAuctionSell : DlgPanel
{
}
