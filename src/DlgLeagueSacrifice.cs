using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueSacrifice: the members the code calls on it.
/// </summary>
public class DlgLeagueSacrifice : DlgPanel
{
}
