using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageInfoSingle: the members the code calls on it.
/// </summary>
public class DlgMarriageInfoSingle : DlgPanel
{
}
