using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueWelfare: the members the code calls on it.
/// </summary>
public class DlgLeagueWelfare : DlgPanel
{
    public void Refresh()
    {
        throw new NotImplementedException();
    }
}
