using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSwitchProf: the members the code calls on it.
/// </summary>
public class DlgSwitchProf : DlgPanel
{
    public void ShowTip(bool arg0 = false)
    {
        throw new NotImplementedException();
    }
}
