using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgVision3V3Death: the members the code calls on it.
/// </summary>
public class DlgVision3V3Death : DlgPanel
{
}
