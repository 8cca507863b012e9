using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeAuctionFilterhelp: the members the code calls on it.
/// </summary>
public class DlgHomeAuctionFilterhelp : DlgPanel
{
}
