using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueKPHelp: the members the code calls on it.
/// </summary>
public class DlgLeagueKPHelp : DlgPanel
{
}
