using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueActivityHelp: the members the code calls on it.
/// </summary>
public class DlgLeagueActivityHelp : DlgPanel
{
}
