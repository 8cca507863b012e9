using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBattle: the members the code calls on it.
/// </summary>
public class DlgBattle : DlgPanel
{
    public void RefreshRegisterState()
    {
        throw new NotImplementedException();
    }
}
