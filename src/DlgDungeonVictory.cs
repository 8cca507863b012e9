using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgDungeonVictory: the members the code calls on it.
/// </summary>
public class DlgDungeonVictory : DlgPanel
{
}
