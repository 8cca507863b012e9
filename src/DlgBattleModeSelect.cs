using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBattleModeSelect: the members the code calls on it.
/// </summary>
public class DlgBattleModeSelect : DlgPanel
{
}
