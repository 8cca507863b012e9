using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueMain: the members the code calls on it.
/// </summary>
public class DlgLeagueMain : DlgPanel
{
    public DlgTabView _gridViewTab;

    public DlgButton GetLeagueTab()
    {
        throw new NotImplementedException();
    }
}
