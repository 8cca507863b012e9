using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgItemCountSetBase: the members the code calls on it.
/// </summary>
public class DlgItemCountSetBase : DlgPanel
{
    public bool mItemTid;

    public void UpdateUI()
    {
        throw new NotImplementedException();
    }

    public bool ItemCount;

    public void InitData(uint id)
    {
        throw new NotImplementedException();
    }

    public void ClickSureBtn()
    {
        throw new NotImplementedException();
    }
}
