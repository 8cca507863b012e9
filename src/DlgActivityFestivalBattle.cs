using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgActivityFestivalBattle: the members the code calls on it.
/// </summary>
public class DlgActivityFestivalBattle : DlgPanel
{
    public void RefreshRegisterState()
    {
        throw new NotImplementedException();
    }
}
