using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBountyTaskCell: the members the code calls on it.
/// </summary>
public class DlgBountyTaskCell : DlgGridCell
{
}
