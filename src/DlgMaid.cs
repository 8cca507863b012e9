using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMaid: the members the code calls on it.
/// </summary>
public class DlgMaid : DlgPanel
{
}
