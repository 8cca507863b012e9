using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGemInlay: the members the code calls on it.
/// </summary>
public class DlgGemInlay : DlgPanel
{
    public void SelectEquip(int slotEquipment)
    {
        throw new NotImplementedException();
    }

    public static bool CheckInlayCondition(object arg0, object arg1, bool arg2)
    {
        throw new NotImplementedException();
    }

    public void InlayResult(int arg0, int arg1, object slot)
    {
        throw new NotImplementedException();
    }

    public void UnlayResult(int arg0, int arg1, int arg2)
    {
        throw new NotImplementedException();
    }
}
