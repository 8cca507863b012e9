using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgActivityFestivalBattleHelp: the members the code calls on it.
/// </summary>
public class DlgActivityFestivalBattleHelp : DlgPanel
{
}
