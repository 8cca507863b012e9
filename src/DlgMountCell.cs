using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountCell: the members the code calls on it.
/// </summary>
public class DlgMountCell : DlgGridCell
{

    public void Init(int index, MountCell data)
    {
        throw new NotImplementedException();
    }
}
