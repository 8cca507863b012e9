using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeVisit: the members the code calls on it.
/// </summary>
public class DlgHomeVisit : DlgPanel
{
}
