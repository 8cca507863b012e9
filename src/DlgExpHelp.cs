using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgExpHelp: the members the code calls on it.
/// </summary>
public class DlgExpHelp : DlgPanel
{
}
