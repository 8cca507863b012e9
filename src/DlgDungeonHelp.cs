using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgDungeonHelp: the members the code calls on it.
/// </summary>
public class DlgDungeonHelp : DlgPanel
{
}
