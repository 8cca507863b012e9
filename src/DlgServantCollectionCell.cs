using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgServantCollectionCell: the members the code calls on it.
/// </summary>
public class DlgServantCollectionCell : DlgGridCell
{
    public void ShowCanSummon()
    {
        throw new NotImplementedException();
    }

    public UEHostServant.ServantItem Item;

    public bool CanSummon()
    {
        throw new NotImplementedException();
    }

    public void Init(UEHostServant.ServantItem item, bool isLocked)
    {
        throw new NotImplementedException();
    }
}
