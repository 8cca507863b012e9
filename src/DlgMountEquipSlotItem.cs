using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountEquipSlotItem: the members the code calls on it.
/// </summary>
public class DlgMountEquipSlotItem : DlgGridCell
{
    public void PlayEffect()
    {
        throw new NotImplementedException();
    }

    public void SetGemId(uint arg0)
    {
        throw new NotImplementedException();
    }

    public void SetInlayFlag(object arg0)
    {
        throw new NotImplementedException();
    }

    public void SetUnlayClickHandler(System.Action<int> unlayHandler)
    {
        throw new NotImplementedException();
    }

    public void Init(int index, int mountID)
    {
        throw new NotImplementedException();
    }
}
