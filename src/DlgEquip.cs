using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgEquip: the members the code calls on it.
/// </summary>
public class DlgEquip : DlgPanel
{
    public void UpdateShow(bool arg0)
    {
        throw new NotImplementedException();
    }
}
