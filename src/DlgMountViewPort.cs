using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountViewPort: the members the code calls on it.
/// </summary>
public class DlgMountViewPort : DlgObject
{
    public void SetMountID(int mountID, float scale, float yOffset)
    {
        throw new NotImplementedException();
    }
}
