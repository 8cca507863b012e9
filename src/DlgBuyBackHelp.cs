using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBuyBackHelp: the members the code calls on it.
/// </summary>
public class DlgBuyBackHelp : DlgPanel
{
}
