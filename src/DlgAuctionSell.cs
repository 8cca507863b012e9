/*
 * Each show reads the normal pack's slot items into mItems, sizes the scroll list to that count,
 * and the list calls back per cell to label it and per choice to open DlgAuctionSellSetting for
 * that item, so the list follows the pack as it is when shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items of the host's pack that can be put up for sale; choosing one opens its sale setting.
/// </summary>
public class DlgAuctionSell : DlgPanel
{
    public DlgScrollView _itemList;

    private List<UEIvtrItem> mItems = new List<UEIvtrItem>();

    public override void OnShow()
    {
        base.OnShow();
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        // With no pack the list becomes empty rather than null, so Init and the callbacks' Count
        // checks still work.
        mItems = pack != null ? pack.GetAllSlotItems() : new List<UEIvtrItem>();
        if (_itemList != null)
        {
            _itemList.Init(mItems.Count, OnCreateCell, OnSelectCell);
            _itemList.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        // An index past mItems leaves that cell's label unchanged.
        if (label != null && index >= 0 && index < mItems.Count)
        {
            label.text = mItems[index].Name + " " + mItems[index].Count;
        }
    }

    private void OnSelectCell(DlgGridCell cell, int index)
    {
        if (index >= 0 && index < mItems.Count)
        {
            DlgAuctionSellSetting setting = UEGlobal.GetUIMan().OpenDialog<DlgAuctionSellSetting>(false);
            if (setting != null)
            {
                // SetItem fills the name and a count equal to the whole stack.
                setting.SetItem(mItems[index]);
            }
        }
    }
}
