using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageInfoEngagedMain: the members the code calls on it.
/// </summary>
public class DlgMarriageInfoEngagedMain : DlgPanel
{
}
