using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgServerListCell: the members the code calls on it.
/// </summary>
public class DlgServerListCell : DlgGridCell
{
    public void SetInfo(object arg0)
    {
        throw new NotImplementedException();
    }
}
