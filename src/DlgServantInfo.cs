using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgServantInfo: the members the code calls on it.
/// </summary>
public class DlgServantInfo : DlgPanel
{
    public void UpdateView(bool item, bool arg1 = false, System.Action backCallback = default)
    {
        throw new NotImplementedException();
    }
}
