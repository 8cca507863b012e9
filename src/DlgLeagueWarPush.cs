using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueWarPush: the members the code calls on it.
/// </summary>
public class DlgLeagueWarPush : DlgPanel
{
}
