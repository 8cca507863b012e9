using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueBossPush: the members the code calls on it.
/// </summary>
public class DlgLeagueBossPush : DlgPanel
{
}
