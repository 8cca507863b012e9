using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountStarCell: the members the code calls on it.
/// </summary>
public class DlgMountStarCell : DlgGridCell
{
    public MountStarCell Data;

    public void FreeEffect()
    {
        throw new NotImplementedException();
    }

    public void FireStarEffect()
    {
        throw new NotImplementedException();
    }

    public void Init(int index, MountStarCell data)
    {
        throw new NotImplementedException();
    }
}
