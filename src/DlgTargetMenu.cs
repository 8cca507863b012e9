using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTargetMenu: the members the code calls on it.
/// </summary>
public class DlgTargetMenu : DlgPanel
{
}
