using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMessageCenter: the members the code calls on it.
/// </summary>
public class DlgMessageCenter : DlgPanel
{
}
