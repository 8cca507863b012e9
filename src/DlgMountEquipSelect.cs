using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountEquipSelect: the members the code calls on it.
/// </summary>
public class DlgMountEquipSelect : DlgChild
{
    public TweenPosition TweenPos;

    public void Init(int index, int mountID)
    {
        throw new NotImplementedException();
    }
}
