using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgDuelPrepare: the members the code calls on it.
/// </summary>
public class DlgDuelPrepare : DlgPanel
{
}
