using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgItemHover: the members the code calls on it.
/// </summary>
public class DlgItemHover : DlgPanel
{
    public void UpdateItem(UEIvtrItem item, int outSlot)
    {
        throw new NotImplementedException();
    }
}
