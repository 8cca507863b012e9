using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCreateRole: the members the code calls on it.
/// </summary>
public class DlgCreateRole : DlgPanel
{
}
