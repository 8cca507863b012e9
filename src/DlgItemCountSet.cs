using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgItemCountSet: the members the code calls on it.
/// </summary>
public class DlgItemCountSet : DlgPanel
{
}
