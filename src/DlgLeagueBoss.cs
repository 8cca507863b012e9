using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueBoss: the members the code calls on it.
/// </summary>
public class DlgLeagueBoss : DlgPanel
{
}
