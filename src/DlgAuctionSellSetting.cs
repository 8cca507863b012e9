/*
 * SetItem must come before the sell click: it stores the item and prefills name and count.
 * OnSellClick checks both inputs against that item before asking the auction manager to open the
 * sale, then closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Putting an item up for sale: how many (all of it at first) and the price; the sell button
/// sends it to the auction house.
/// </summary>
public class DlgAuctionSellSetting : DlgPanel
{
    public UILabel _itemName;
    public UIInput _countInput;
    public UIInput _priceInput;
    public DlgButton _sellBtn;

    private UEIvtrItem mItem;

    public override void OnInit()
    {
        base.OnInit();
        if (_sellBtn != null)
        {
            _sellBtn.SetOnClickCallback(OnSellClick);
        }
    }

    public void SetItem(UEIvtrItem item)
    {
        mItem = item;
        if (_itemName != null)
        {
            _itemName.text = item != null ? item.Name : string.Empty;
        }
        if (_countInput != null)
        {
            _countInput.value = item != null ? item.Count.ToString() : string.Empty;
        }
    }

    private void OnSellClick()
    {
        int count;
        long price;
        // Each failure gives the same error notice: no item or inputs, unparsable text, a count
        // outside 1 to the item's count, or a price below 1; e.g. count 5 on a stack of 3 is
        // refused.
        if (mItem == null || _countInput == null || _priceInput == null
            || !int.TryParse(_countInput.value, out count) || !long.TryParse(_priceInput.value, out price)
            || count <= 0 || count > mItem.Count || price <= 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (man != null)
        {
            // The sale is asked by the item's Tid; the dialog closes even when no manager exists.
            man.RequestOpen(mItem.Tid, count, price);
        }
        Close();
    }
}
