using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgActivityInfoCell: the members the code calls on it.
/// </summary>
public class DlgActivityInfoCell : DlgGridCell
{
}
