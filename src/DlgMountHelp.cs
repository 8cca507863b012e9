using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountHelp: the members the code calls on it.
/// </summary>
public class DlgMountHelp : DlgPanel
{
}
