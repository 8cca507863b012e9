using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgActivityPeriodic: the members the code calls on it.
/// </summary>
public class DlgActivityPeriodic : DlgPanel
{
}
