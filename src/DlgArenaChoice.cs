using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArenaChoice: the members the code calls on it.
/// </summary>
public class DlgArenaChoice : DlgPanel
{
    public DlgActivityCell GetActivityCellByID(object arg0)
    {
        throw new NotImplementedException();
    }

    public object ActivityView;
}
