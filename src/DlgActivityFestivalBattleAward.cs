using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgActivityFestivalBattleAward: the members the code calls on it.
/// </summary>
public class DlgActivityFestivalBattleAward : DlgPanel
{
}
