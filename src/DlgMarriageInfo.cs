using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageInfo: the members the code calls on it.
/// </summary>
public class DlgMarriageInfo : DlgPanel
{
    public void RefreshMarryState()
    {
        throw new NotImplementedException();
    }
}
