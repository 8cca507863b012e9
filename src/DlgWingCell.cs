using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgWingCell: the members the code calls on it.
/// </summary>
public class DlgWingCell : DlgGridCell
{

    public void Init(int index, WingCell data)
    {
        throw new NotImplementedException();
    }
}
