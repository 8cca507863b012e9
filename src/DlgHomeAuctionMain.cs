using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeAuctionMain: the members the code calls on it.
/// </summary>
public class DlgHomeAuctionMain : DlgPanel
{
}
