using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCashHelp: the members the code calls on it.
/// </summary>
public class DlgCashHelp : DlgPanel
{
}
