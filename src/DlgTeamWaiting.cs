using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTeamWaiting: the members the code calls on it.
/// </summary>
public class DlgTeamWaiting : DlgPanel
{
    public void UpdateTeamInfo()
    {
        throw new NotImplementedException();
    }
}
