using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCampBattleInfo: the members the code calls on it.
/// </summary>
public class DlgCampBattleInfo : DlgPanel
{
}
