using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueWar: the members the code calls on it.
/// </summary>
public class DlgLeagueWar : DlgPanel
{
}
