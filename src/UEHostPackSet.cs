using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's packs, one UEInventory a pack type (IVTR_TYPE): the bag (a UENormalPack), the worn
/// equipment, the equipment pack and the servants' pack. The server sends their sizes and
/// contents after entering the world.
/// </summary>
public class UEHostPackSet
{
    UEInventory[] mPacks = new UEInventory[(int)IVTR_TYPE.IVTR_TYPE_COUNT];

    /// <summary>
    /// The equipment the host wears.
    /// </summary>
    public UEInventory Equipment
    {
        get { return GetPack(IVTR_TYPE.IVTR_EQUIPMENT); }
    }

    /// <summary>
    /// The pack of equipment not worn.
    /// </summary>
    public UEInventory EquipPack
    {
        get { return GetPack(IVTR_TYPE.IVTR_EQUIP_PACK); }
    }

    public bool Init()
    {
        for (int i = 0; i < mPacks.Length; i++)
        {
            UEInventory pack = (IVTR_TYPE)i == IVTR_TYPE.IVTR_NORMAL_PACK ? new UENormalPack() : new UEInventory();
            if (!pack.Init(0, (IVTR_TYPE)i))
            {
                return false;
            }
            mPacks[i] = pack;
        }
        return true;
    }

    public void Release()
    {
        for (int i = 0; i < mPacks.Length; i++)
        {
            if (mPacks[i] != null)
            {
                mPacks[i].Release();
                mPacks[i] = null;
            }
        }
    }

    /// <summary>
    /// The pack of a type; null for a type that is no pack.
    /// </summary>
    public UEInventory GetPack(IVTR_TYPE type)
    {
        int i = (int)type;
        return i >= 0 && i < mPacks.Length ? mPacks[i] : null;
    }

    public UEIvtrItem GetItem(IVTR_TYPE type, int slot)
    {
        UEInventory pack = GetPack(type);
        return pack != null ? pack.GetItem(slot) : null;
    }

    /// <summary>
    /// How many items of a template the host holds: in the bag, or in every pack when allPacks
    /// is set.
    /// </summary>
    public int GetItemNum(uint tid, bool allPacks = false)
    {
        if (!allPacks)
        {
            UEInventory pack = GetPack(IVTR_TYPE.IVTR_NORMAL_PACK);
            return pack != null ? pack.GetItemTotalNum(tid) : 0;
        }
        int num = 0;
        for (int i = 0; i < mPacks.Length; i++)
        {
            if (mPacks[i] != null)
            {
                num += mPacks[i].GetItemTotalNum(tid);
            }
        }
        return num;
    }

    public int GetItemNum(int tid, bool allPacks = false)
    {
        return GetItemNum((uint)tid, allPacks);
    }

    public bool FindItem(uint tid)
    {
        IVTR_TYPE type;
        int index;
        return FindItem(tid, out type, out index);
    }

    /// <summary>
    /// The first pack and slot holding a template, looking through the packs in type order.
    /// </summary>
    public bool FindItem(uint tid, out IVTR_TYPE type, out int index)
    {
        for (int i = 0; i < mPacks.Length; i++)
        {
            if (mPacks[i] != null)
            {
                int slot = mPacks[i].FindItem(tid);
                if (slot >= 0)
                {
                    type = (IVTR_TYPE)i;
                    index = slot;
                    return true;
                }
            }
        }
        type = IVTR_TYPE.IVTR_INVALID;
        index = -1;
        return false;
    }

    /// <summary>
    /// The pack holding a template, IVTR_INVALID when none does.
    /// </summary>
    public IVTR_TYPE GetPackType(uint tid)
    {
        IVTR_TYPE type;
        int index;
        FindItem(tid, out type, out index);
        return type;
    }

    public void FreezeItem(IVTR_TYPE type, int slot, bool freeze)
    {
        UEIvtrItem item = GetItem(type, slot);
        if (item != null)
        {
            item.Frozen = freeze;
        }
    }

    /// <summary>
    /// An item came into a pack slot (picked up or obtained): slotAmount is the slot's count now.
    /// </summary>
    public void OnMsgHstPickupItem(int tid, int expireDate, bool bind, int amount, int index, int slotAmount, IVTR_TYPE where)
    {
        UEInventory pack = GetPack(where);
        if (pack == null)
        {
            return;
        }
        UEIvtrItem item = pack.GetItem(index);
        if (item == null || item.Tid != (uint)tid)
        {
            item = UEIvtrItem.CreateItem((uint)tid, (uint)expireDate, slotAmount);
            if (item == null)
            {
                return;
            }
            pack.PutItem(index, item);
        }
        else
        {
            item.Count = slotAmount;
        }
        item.BindState = bind ? 1u : 0u;
        pack.UpdateNotify(true);
        pack.InventoryItemChange();
    }

    public void OnMsgHstPickupItem(int tid, int expireDate, int bind, int amount, int index, int slotAmount, IVTR_TYPE where)
    {
        OnMsgHstPickupItem(tid, expireDate, bind != 0, amount, index, slotAmount, where);
    }

    public void SwapItemBetweenPack(IVTR_TYPE type1, IVTR_TYPE type2, int slot1, int slot2)
    {
        UEInventory pack1 = GetPack(type1);
        UEInventory pack2 = GetPack(type2);
        if (pack1 == null || pack2 == null)
        {
            return;
        }
        UEIvtrItem item1 = pack1.GetItem(slot1);
        pack1.PutItem(slot1, pack2.GetItem(slot2));
        pack2.PutItem(slot2, item1);
    }

    // ms between two arranges of the packs
    public const uint ARRANGE_COOLDOWN = 5000;
    // when the last arrange was asked for (ms), 0 before any
    uint mArrangeTime;

    /// <summary>
    /// Whether the bag has needNum free slots, the equipment pack hostNum and the servants' pack
    /// guildNum; with showNotify the player is told when some pack is full.
    /// </summary>
    public bool CheckPackRoom(int needNum, int hostNum = 0, int guildNum = 0, bool showNotify = false)
    {
        bool ok = HasRoom(IVTR_TYPE.IVTR_NORMAL_PACK, needNum)
            && HasRoom(IVTR_TYPE.IVTR_EQUIP_PACK, hostNum)
            && HasRoom(IVTR_TYPE.IVTR_MINION_PACK, guildNum);
        if (!ok && showNotify)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("HOST_PACK_FULL"), DlgTipMan.MessageType.ERROR);
        }
        return ok;
    }

    bool HasRoom(IVTR_TYPE type, int num)
    {
        if (num <= 0)
        {
            return true;
        }
        UEInventory pack = GetPack(type);
        return pack != null && pack.GetSize() - pack.GetNonEmptySlotNum() >= num;
    }

    /// <summary>
    /// Arranges a pack: the piles of one template that are not full are merged first (the moves
    /// go to the server, their items frozen until it answers, after which the pack is sorted);
    /// with nothing to merge the pack is sorted at once. Refused while cooling down.
    /// </summary>
    public void ArrangeInventory(IVTR_TYPE type)
    {
        UEInventory pack = GetPack(type);
        if (pack == null || IsArrangeCoolingdown())
        {
            return;
        }
        mArrangeTime = Math.Max(1u, UETimeUtil.GetMilliSecond());

        List<UEGSC2SMoveMultiItem.ReqInfo> moves = new List<UEGSC2SMoveMultiItem.ReqInfo>();
        int[] counts = new int[pack.GetSize()];
        for (int i = 0; i < counts.Length; i++)
        {
            UEIvtrItem item = pack.GetItem(i);
            counts[i] = item != null ? item.Count : 0;
        }
        for (int dst = 0; dst < counts.Length; dst++)
        {
            UEIvtrItem dstItem = pack.GetItem(dst);
            if (dstItem == null || dstItem.Frozen || dstItem.PileLimit <= 1)
            {
                continue;
            }
            for (int src = dst + 1; src < counts.Length && counts[dst] < dstItem.PileLimit; src++)
            {
                UEIvtrItem srcItem = pack.GetItem(src);
                if (srcItem == null || srcItem.Frozen || counts[src] <= 0 || srcItem.Tid != dstItem.Tid
                    || srcItem.BindState != dstItem.BindState || srcItem.ExpireDate != dstItem.ExpireDate)
                {
                    continue;
                }
                int amount = Math.Min(counts[src], dstItem.PileLimit - counts[dst]);
                UEGSC2SMoveMultiItem.ReqInfo req = new UEGSC2SMoveMultiItem.ReqInfo();
                req.src_index = src;
                req.dst_index = dst;
                req.amount = amount;
                moves.Add(req);
                counts[src] -= amount;
                counts[dst] += amount;
            }
        }
        // the items moved wait, frozen, for the server's answer
        for (int i = 0; i < moves.Count; i++)
        {
            pack.GetItem(moves[i].src_index).Frozen = true;
            pack.GetItem(moves[i].dst_index).Frozen = true;
        }

        if (moves.Count > 0)
        {
            UEC2SCmd.CmdMoveMultiItem(type, moves.ToArray());
        }
        else
        {
            SortInventory(type);
        }
    }

    /// <summary>
    /// Asks the server to sort a pack; its answer lists the moves (UEGSCmdIvtr).
    /// </summary>
    public void SortInventory(IVTR_TYPE type)
    {
        if (GetPack(type) != null)
        {
            UEC2SCmd.CmdSortInventory(type);
        }
    }

    public bool IsArrangeCoolingdown()
    {
        return mArrangeTime != 0 && UETimeUtil.GetMilliSecond() < mArrangeTime + ARRANGE_COOLDOWN;
    }
}
