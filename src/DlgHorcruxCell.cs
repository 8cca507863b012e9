using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHorcruxCell: the members the code calls on it.
/// </summary>
public class DlgHorcruxCell : DlgGridCell
{
    public uint GetHorId()
    {
        throw new NotImplementedException();
    }

    public UIDataHorcrux GetUIData()
    {
        throw new NotImplementedException();
    }

    public void RefreshHorState()
    {
        throw new NotImplementedException();
    }

    public void Init(UIDataHorcrux data)
    {
        throw new NotImplementedException();
    }
}
