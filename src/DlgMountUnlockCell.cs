using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountUnlockCell: the members the code calls on it.
/// </summary>
public class DlgMountUnlockCell : DlgGridCell
{

    public void Init(int mountID)
    {
        throw new NotImplementedException();
    }
}
