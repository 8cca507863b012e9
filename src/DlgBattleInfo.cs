using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBattleInfo: the members the code calls on it.
/// </summary>
public class DlgBattleInfo : DlgPanel
{
}
