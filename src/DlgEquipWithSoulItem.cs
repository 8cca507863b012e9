using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgEquipWithSoulItem: the members the code calls on it.
/// </summary>
public class DlgEquipWithSoulItem : DlgGridCell
{
    public void SetItem(UEIvtrItem item)
    {
        throw new NotImplementedException();
    }
}
