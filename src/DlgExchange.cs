using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgExchange: the members the code calls on it.
/// </summary>
public class DlgExchange : DlgPanel
{
    public object GetShop(object arg0)
    {
        throw new NotImplementedException();
    }

    public object FullExpExChangeId;

    public void Refresh(bool arg0 = false)
    {
        throw new NotImplementedException();
    }
}
