using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageInfoEngagedDress: the members the code calls on it.
/// </summary>
public class DlgMarriageInfoEngagedDress : DlgPanel
{
}
