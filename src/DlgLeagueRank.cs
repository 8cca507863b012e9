using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueRank: the members the code calls on it.
/// </summary>
public class DlgLeagueRank : DlgPanel
{
}
