using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgInventoryUnlock : DlgPanel
{
    public UILabel _countLabel;

    // how many slots can still be bought
    public int MaxCount;

    /// <summary>
    /// arg0 slots can still be bought; the count asked for stays within it.
    /// </summary>
    public void InitData(int arg0)
    {
        MaxCount = Math.Max(0, arg0);
        int count = 0;
        if (_countLabel != null && int.TryParse(_countLabel.text, out count) && count > MaxCount)
        {
            setBuyCount(MaxCount);
        }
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
