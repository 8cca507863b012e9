using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArena3V3TitleCell: the members the code calls on it.
/// </summary>
public class DlgArena3V3TitleCell : DlgGridCell
{
    public void SetInfo(object arg0)
    {
        throw new NotImplementedException();
    }
}
