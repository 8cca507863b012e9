using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueWarInfo: the members the code calls on it.
/// </summary>
public class DlgLeagueWarInfo : DlgPanel
{
}
