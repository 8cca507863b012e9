using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBattleAward: the members the code calls on it.
/// </summary>
public class DlgBattleAward : DlgPanel
{
}
