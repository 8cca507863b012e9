using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pack of the host (bag, equipment, warehouse ...): a fixed number of slots, each empty or
/// holding one item. The server fills and changes the slots through the inventory game commands.
/// </summary>
public class UEInventory
{
    public IVTR_TYPE mIvtrType = IVTR_TYPE.IVTR_INVALID;

    protected UEIvtrItem[] mItems = new UEIvtrItem[0];
    // the server has sent the pack's content
    protected bool mReady;
    // the pack changed since the dialogs last read it
    protected bool mNeedUpdate;

    /// <summary>
    /// Raised whenever an item of the pack changes.
    /// </summary>
    public event Action<UEInventory> OnItemChange;

    public virtual bool Init(int size, IVTR_TYPE ivtrType = IVTR_TYPE.IVTR_INVALID)
    {
        mIvtrType = ivtrType;
        mItems = new UEIvtrItem[Math.Max(0, size)];
        mReady = false;
        return true;
    }

    public virtual void Release()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            mItems[i] = null;
        }
        mReady = false;
    }

    /// <summary>
    /// The plain pack has nothing to do each frame; kinds of packs add their own checks.
    /// </summary>
    public virtual void DoTick()
    {
    }

    public bool IsReady()
    {
        return mReady;
    }

    public int GetSize()
    {
        return mItems.Length;
    }

    bool IsValidSlot(int slot)
    {
        return slot >= 0 && slot < mItems.Length;
    }

    /// <summary>
    /// The item in a slot; null for an empty or invalid slot, and for a frozen item when noFrozen
    /// is set.
    /// </summary>
    public UEIvtrItem GetItem(int slot, bool noFrozen = false)
    {
        if (!IsValidSlot(slot))
        {
            return null;
        }
        UEIvtrItem item = mItems[slot];
        if (item != null && noFrozen && item.Frozen)
        {
            return null;
        }
        return item;
    }

    public int GetItemNumBySlot(int slot)
    {
        UEIvtrItem item = GetItem(slot);
        return item != null ? item.Count : 0;
    }

    /// <summary>
    /// The first slot holding the template, or -1.
    /// </summary>
    public int FindItem(uint tid)
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null && mItems[i].Tid == tid)
            {
                return i;
            }
        }
        return -1;
    }

    public int GetItemTotalNum(uint tid)
    {
        int num = 0;
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null && mItems[i].Tid == tid)
            {
                num += mItems[i].Count;
            }
        }
        return num;
    }

    public int GetItemTotalNum(int tid)
    {
        return GetItemTotalNum((uint)tid);
    }

    public List<UEIvtrItem> GetAllItemsByTid(uint tid)
    {
        List<UEIvtrItem> items = new List<UEIvtrItem>();
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null && mItems[i].Tid == tid)
            {
                items.Add(mItems[i]);
            }
        }
        return items;
    }

    public List<uint> GetAllItemSlotsByTid(uint tid)
    {
        List<uint> slots = new List<uint>();
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null && mItems[i].Tid == tid)
            {
                slots.Add((uint)i);
            }
        }
        return slots;
    }

    public List<UEIvtrItem> GetAllItemsByIDClassWithItemIndexs(IVTR_ITEMCLASS classID, out List<int> indexs)
    {
        List<UEIvtrItem> items = new List<UEIvtrItem>();
        indexs = new List<int>();
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null && mItems[i].ClassID == classID)
            {
                items.Add(mItems[i]);
                indexs.Add(i);
            }
        }
        return items;
    }

    public List<UEIvtrItem> GetAllSlotItems()
    {
        List<UEIvtrItem> items = new List<UEIvtrItem>();
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null)
            {
                items.Add(mItems[i]);
            }
        }
        return items;
    }

    public int GetNonEmptySlotNum()
    {
        int num = 0;
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// The first empty slot, or -1 when the pack is full.
    /// </summary>
    public int SearchEmpty()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] == null)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The nearest item after (isNext) or before a slot, skipping empty slots; null with outSlot
    /// -1 when there is none.
    /// </summary>
    public UEIvtrItem GetNearItemBySlot(int slot, bool isNext, out int outSlot, bool noFrozen = false)
    {
        int step = isNext ? 1 : -1;
        for (int i = slot + step; i >= 0 && i < mItems.Length; i += step)
        {
            UEIvtrItem item = GetItem(i, noFrozen);
            if (item != null)
            {
                outSlot = i;
                return item;
            }
        }
        outSlot = -1;
        return null;
    }

    public int GetAllEquipmentReinforceLv()
    {
        int lv = 0;
        for (int i = 0; i < mItems.Length; i++)
        {
            UEIvtrEquip equip = mItems[i] as UEIvtrEquip;
            if (equip != null)
            {
                lv += equip.GetReinforceLv();
            }
        }
        return lv;
    }

    /// <summary>
    /// The levels of all gems inlaid in the pack's equipment, summed.
    /// </summary>
    public int GetAllEquipGemLv()
    {
        int lv = 0;
        for (int i = 0; i < mItems.Length; i++)
        {
            UEIvtrEquip equip = mItems[i] as UEIvtrEquip;
            uint[] gems = equip != null ? equip.GetInlayGem() : null;
            if (gems == null)
            {
                continue;
            }
            for (int j = 0; j < gems.Length; j++)
            {
                DATA_TYPE type;
                GEM_ESSENCE gem = gems[j] != 0 ? UEGlobal.GetDataMan().GetData(gems[j], ID_SPACE.ID_SPACE_ESSENCE, out type) as GEM_ESSENCE : null;
                if (gem != null)
                {
                    lv += gem.gem_lvl;
                }
            }
        }
        return lv;
    }

    public void PutItem(int slot, UEIvtrItem item)
    {
        if (IsValidSlot(slot))
        {
            mItems[slot] = item;
        }
    }

    /// <summary>
    /// Takes count items out of a slot; a count of 0, or one that reaches the item's count,
    /// empties the slot.
    /// </summary>
    public void RemoveItem(int slot, int count = 0)
    {
        UEIvtrItem item = GetItem(slot);
        if (item == null)
        {
            return;
        }
        if (count <= 0 || count >= item.Count)
        {
            mItems[slot] = null;
        }
        else
        {
            item.Count -= count;
        }
        InventoryItemChange();
    }

    public void SwapItem(int slot1, int slot2)
    {
        if (!IsValidSlot(slot1) || !IsValidSlot(slot2))
        {
            return;
        }
        UEIvtrItem item = mItems[slot1];
        mItems[slot1] = mItems[slot2];
        mItems[slot2] = item;
        InventoryItemChange();
    }

    /// <summary>
    /// Moves count items from src to dest: into an empty slot (the whole item, or a new pile
    /// split off it), onto a pile of the same template, or swapped with a different item.
    /// </summary>
    public void MoveItem(int src, int dest, int count)
    {
        UEIvtrItem srcItem = GetItem(src);
        if (srcItem == null || !IsValidSlot(dest) || src == dest)
        {
            return;
        }
        UEIvtrItem destItem = mItems[dest];
        if (count <= 0 || count > srcItem.Count)
        {
            count = srcItem.Count;
        }
        if (destItem == null)
        {
            if (count == srcItem.Count)
            {
                mItems[dest] = srcItem;
                mItems[src] = null;
            }
            else
            {
                mItems[dest] = UEIvtrItem.CreateItem(srcItem.Tid, srcItem.ExpireDate, count);
                srcItem.Count -= count;
            }
            InventoryItemChange();
        }
        else if (destItem.Tid == srcItem.Tid)
        {
            destItem.Count += count;
            RemoveItem(src, count);
        }
        else
        {
            SwapItem(src, dest);
        }
    }

    /// <summary>
    /// Grows or shrinks the pack; items in the kept slots stay.
    /// </summary>
    public void Resize(int size)
    {
        UEIvtrItem[] items = new UEIvtrItem[Math.Max(0, size)];
        Array.Copy(mItems, items, Math.Min(items.Length, mItems.Length));
        mItems = items;
        InventoryItemChange();
    }

    /// <summary>
    /// Applies a sort the server did: each entry moves the item of its source slot to its
    /// destination slot, all at once.
    /// </summary>
    public void SortItem(List<SortIvtrItem> sortedItems)
    {
        UEIvtrItem[] items = (UEIvtrItem[])mItems.Clone();
        for (int i = 0; i < sortedItems.Count; i++)
        {
            SortIvtrItem s = sortedItems[i];
            if (IsValidSlot(s.srcIndex) && IsValidSlot(s.dstIndex))
            {
                items[s.dstIndex] = mItems[s.srcIndex];
            }
        }
        mItems = items;
        InventoryItemChange();
    }

    public void UnfreezeAllItems()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null)
            {
                mItems[i].Frozen = false;
            }
        }
    }

    public void RemoveAllitemNewTag()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null)
            {
                mItems[i].ShowNewTag = false;
            }
        }
    }

    public void UpdateNotify(bool needUpdate)
    {
        mNeedUpdate = needUpdate;
    }

    public void InventoryItemChange()
    {
        if (OnItemChange != null)
        {
            OnItemChange(this);
        }
    }

    /// <summary>
    /// Rebuilds the pack from the summary content the server sends: an item count, then each
    /// item as its slot, template id, expire date, count and bind state (the fields of a single
    /// item's command, UEGSS2CSelfItemInfo).
    /// </summary>
    public void ResetItems(int size, byte[] content)
    {
        ResetFromContent(size, content, false);
    }

    /// <summary>
    /// Rebuilds the pack from the detailed content: as the summary, each item followed by its
    /// detail block (UEIvtrItem.SetItemInfo reads it).
    /// </summary>
    public void ResetWithDetailData(int size, byte[] content)
    {
        ResetFromContent(size, content, true);
    }

    void ResetFromContent(int size, byte[] content, bool withDetail)
    {
        mItems = new UEIvtrItem[Math.Max(0, size)];
        if (content != null && content.Length > 0)
        {
            GNET.Common.OctetsStreamLE os = new GNET.Common.OctetsStreamLE(new GNET.Common.Octets(content));
            int count = os.unmarshal_int();
            for (int i = 0; i < count; i++)
            {
                int slot = os.unmarshal_int();
                uint tid = (uint)os.unmarshal_int();
                uint expire = (uint)os.unmarshal_int();
                int amount = os.unmarshal_int();
                uint state = (uint)os.unmarshal_int();
                byte[] detail = withDetail ? UEGSCmdCodec.ReadBytes(os) : null;
                UEIvtrItem item = UEIvtrItem.CreateItem(tid, expire, amount, detail);
                if (item != null)
                {
                    item.BindState = state;
                    PutItem(slot, item);
                }
            }
        }
        mReady = true;
        UpdateNotify(true);
        InventoryItemChange();
    }

    /// <summary>
    /// Items of a slot went to the player who required them: the system chat says so.
    /// </summary>
    public void ShowRemoveItemChatMesseage(string playerName, int slot, int count)
    {
        string str = string.Format(UEGlobal.GetString("ITEM_REQUIRED_REMOVE"), playerName, count, slot);
        UEGlobal.AddChatMessage(str, UENetDef.ChatChannel.SYSTEM);
    }
}
