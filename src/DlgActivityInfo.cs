using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgActivityInfo: the members the code calls on it.
/// </summary>
public class DlgActivityInfo : DlgPanel
{
    public void RefreshActivity()
    {
        throw new NotImplementedException();
    }

    public void CheckTeamRegiser()
    {
        throw new NotImplementedException();
    }
}
