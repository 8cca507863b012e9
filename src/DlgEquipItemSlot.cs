using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgEquipItemSlot: the members the code calls on it.
/// </summary>
public class DlgEquipItemSlot : DlgGridCell
{
    public void SetGem(uint arg0)
    {
        throw new NotImplementedException();
    }
}
