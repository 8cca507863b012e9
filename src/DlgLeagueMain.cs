using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueMain: the members the code calls on it.
/// </summary>
public class DlgLeagueMain : DlgPanel
{
    public object _gridViewTab;

    public object GetLeagueTab()
    {
        throw new NotImplementedException();
    }
}
