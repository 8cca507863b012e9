using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgActivityTimeLimit: the members the code calls on it.
/// </summary>
public class DlgActivityTimeLimit : DlgPanel
{
    public void RefreshActivity()
    {
        throw new NotImplementedException();
    }
}
