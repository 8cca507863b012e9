using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgExchange: the members the code calls on it.
/// </summary>
public class DlgExchange : DlgPanel
{
    public DlgButton GetShop(int exchangeId)
    {
        throw new NotImplementedException();
    }

    public int FullExpExChangeId;

    public void Refresh(bool arg0 = false)
    {
        throw new NotImplementedException();
    }
}
