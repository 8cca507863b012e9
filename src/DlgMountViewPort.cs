using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountViewPort: the members the code calls on it.
/// </summary>
public class DlgMountViewPort : DlgChild
{
    public void SetMountID(int curSelMountID, float scale, float yOffset)
    {
        throw new NotImplementedException();
    }
}
