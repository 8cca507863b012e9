using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgWingQuenchingCell: the members the code calls on it.
/// </summary>
public class DlgWingQuenchingCell : DlgGridCell
{

    public void Init(int index, WingCell data)
    {
        throw new NotImplementedException();
    }
}
