using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageInfoHelp: the members the code calls on it.
/// </summary>
public class DlgMarriageInfoHelp : DlgPanel
{
}
