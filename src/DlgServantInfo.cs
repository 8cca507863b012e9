using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgServantInfo: the members the code calls on it.
/// </summary>
public class DlgServantInfo : DlgPanel
{
    public void UpdateView(UEHostServant.ServantItem item, bool arg1 = false, System.Action backCallback = null)
    {
        throw new NotImplementedException();
    }

    public void UpdateView(bool arg0)
    {
        throw new NotImplementedException();
    }
}
