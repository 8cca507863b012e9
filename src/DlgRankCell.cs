using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgRankCell: the members the code calls on it.
/// </summary>
public class DlgRankCell : DlgGridCell
{
    public object Back1;

    public object Back2;
}
