using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueBossActivity: the members the code calls on it.
/// </summary>
public class DlgLeagueBossActivity : DlgPanel
{
}
