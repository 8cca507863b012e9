using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTaskHelp: the members the code calls on it.
/// </summary>
public class DlgTaskHelp : DlgPanel
{
}
