using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueActivity: the members the code calls on it.
/// </summary>
public class DlgLeagueActivity : DlgChild
{
    public void RefreshActivity()
    {
        throw new NotImplementedException();
    }
}
