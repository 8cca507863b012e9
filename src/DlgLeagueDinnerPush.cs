using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueDinnerPush: the members the code calls on it.
/// </summary>
public class DlgLeagueDinnerPush : DlgPanel
{
}
