using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHorcruxCondtionCell: the members the code calls on it.
/// </summary>
public class DlgHorcruxCondtionCell : DlgGridCell
{
    public void SetInfo(object arg0)
    {
        throw new NotImplementedException();
    }
}
