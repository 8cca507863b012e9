using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgCampInfo: the members the code calls on it.
/// </summary>
public class DlgCampInfo : DlgPanel
{
}
