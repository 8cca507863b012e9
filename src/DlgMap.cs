using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMap: the members the code calls on it.
/// </summary>
public class DlgMap : DlgPanel
{
    public void RefreshEnemy(object value)
    {
        throw new NotImplementedException();
    }

    public void RefreshLine(object linelist)
    {
        throw new NotImplementedException();
    }
}
