using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageInfoEngagedWedding: the members the code calls on it.
/// </summary>
public class DlgMarriageInfoEngagedWedding : DlgPanel
{
    public void Refresh()
    {
        throw new NotImplementedException();
    }
}
