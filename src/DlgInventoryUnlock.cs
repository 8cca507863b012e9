using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgInventoryUnlock: the members the code calls on it.
/// </summary>
public class DlgInventoryUnlock : DlgPanel
{
    public UILabel _countLabel;

    public void InitData(int arg0)
    {
        throw new NotImplementedException();
    }

    public IVTR_TYPE CurPackType;

    public void setBuyCount(int unlockNum)
    {
        if (_countLabel != null)
        {
            _countLabel.text = unlockNum.ToString();
        }
    }
}
