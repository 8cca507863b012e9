/*
 * Inventory item view that also shows an equipment's gem slots in a grid, with one cell per slot
 * holding the inlaid gem id. Items that are not equipment, or equipment with no slots, hide the
 * grid. Slots are rebuilt before the base content is drawn, and visibility is applied after the
 * base class shows or hides the item.
 */
using UnityEngine;

/// <summary>
/// 装备信息，镶嵌宝石（承载功能的方式以后可能有更好的方式，比如直接对应到装备信息框内的若干个宝石名字）
/// </summary>
public class DlgGemEquipItem : DlgInventoryItem
{
    public DlgGridView SlotView;

    protected override void SetItemContent()
    {
        RefreshGemSlot();
        base.SetItemContent();
    }

    protected override void ShowItem(bool isShow)
    {
        base.ShowItem(isShow);
        UEIvtrEquip ivtrEquip = IvtrItem as UEIvtrEquip;
        // The slot grid follows isShow only when the item is equipment that has slots; in every
        // other case it stays hidden.
        if (ivtrEquip == null || ivtrEquip.GetSlotNum() == 0)
        {
            if (SlotView != null)
            {
                SlotView.Show(false);
            }
        }
        else
        {
            if (SlotView != null)
            {
                SlotView.Show(isShow);
            }
        }
    }

    public void RefreshGemSlot()
    {
        UEIvtrEquip ivtrEquip = IvtrItem as UEIvtrEquip;
        if (ivtrEquip != null && ivtrEquip.GetSlotNum() != 0)
        {
            if (SlotView != null)
            {
                SlotView.Show(true);
                // Slot cells get only a create handler, so they do not respond to selection.
                SlotView.Init(ivtrEquip.GetSlotNum(), this.SlotCellCreate);
                SlotView.UpdateView();
            }
        }
        else
        {
            if (SlotView != null)
            {
                SlotView.Show(false);
            }
        }
    }

    private void SlotCellCreate(DlgGridCell cell, int index)
    {
        // Only RefreshGemSlot registers this handler, and it does so only after finding equipment
        // with slots, so ivtrEquip is not null here.
        UEIvtrEquip ivtrEquip = IvtrItem as UEIvtrEquip;
        uint[] gemData = ivtrEquip.GetInlayGem();
        DlgEquipItemSlot equipSlot = cell as DlgEquipItemSlot;
        if (equipSlot != null)
        {
            // Slots past the end of the inlay array get 0 instead of an out-of-range read.
            if (index < 0 || index >= gemData.Length)
            {
                equipSlot.SetGem(0);
            }
            else
            {
                equipSlot.SetGem(gemData[index]);
            }
        }
    }
}
