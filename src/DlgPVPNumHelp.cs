using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgPVPNumHelp: the members the code calls on it.
/// </summary>
public class DlgPVPNumHelp : DlgPanel
{
}
