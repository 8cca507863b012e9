using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkin: the members the code calls on it.
/// </summary>
public class DlgSkin : DlgPanel
{
    public void Refresh()
    {
        throw new NotImplementedException();
    }

    public void SelectSkin(uint skinID)
    {
        throw new NotImplementedException();
    }

    public void UpdateView()
    {
        throw new NotImplementedException();
    }
}
