using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgActivityInfoCell: the members the code calls on it.
/// </summary>
public class DlgActivityInfoCell : DlgGridCell
{

    public void Init(UEActivity activity, uint useID)
    {
        throw new NotImplementedException();
    }
}
