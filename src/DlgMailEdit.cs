using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMailEdit: the members the code calls on it.
/// </summary>
public class DlgMailEdit : DlgPanel
{
    public bool AddIvtrItemInfo(object arg0, int newIndex, IVTR_TYPE curPackType)
    {
        throw new NotImplementedException();
    }

    public void SetReceiver(long roleID, string playerName)
    {
        throw new NotImplementedException();
    }
}
