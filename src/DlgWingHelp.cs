using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgWingHelp: the members the code calls on it.
/// </summary>
public class DlgWingHelp : DlgPanel
{
}
