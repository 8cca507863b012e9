using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bag's unlock page: how many locked slots of a pack to buy open; the buy button asks the
/// server to grow the pack by them.
/// </summary>
public class DlgInventoryUnlock : DlgPanel
{
    public UILabel _countLabel;
    public DlgButton _buyBtn;

    // how many slots can still be bought
    public int MaxCount;

    /// <summary>
    /// maxCount slots can still be bought; the count asked for stays within it.
    /// </summary>
    public void InitData(int maxCount)
    {
        MaxCount = Math.Max(0, maxCount);
        int count = 0;
        if (_countLabel != null && int.TryParse(_countLabel.text, out count) && count > MaxCount)
        {
            setBuyCount(MaxCount);
        }
    }

    public IVTR_TYPE CurPackType;

    public override void OnInit()
    {
        base.OnInit();
        if (_buyBtn != null)
        {
            _buyBtn.SetOnClickCallback(OnBuyClick);
        }
    }

    private void OnBuyClick()
    {
        UEInventory pack = UEGlobal.GetHostPack(CurPackType);
        int count = 0;
        if (pack == null || _countLabel == null || !int.TryParse(_countLabel.text, out count) || count <= 0)
        {
            return;
        }
        UEC2SCmd.CmdSetInventorySize(CurPackType, pack.GetSize() + Math.Min(count, MaxCount));
    }

    public void setBuyCount(int unlockNum)
    {
        if (_countLabel != null)
        {
            _countLabel.text = unlockNum.ToString();
        }
    }
}
