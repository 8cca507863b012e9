using System;
using System.Collections.Generic;
using UnityEngine;

public class UEInventory
{
    public int FindItem(uint a0)
    {
        throw new NotImplementedException();
    }

    public int GetAllEquipGemLv()
    {
        throw new NotImplementedException();
    }

    public int GetAllEquipmentReinforceLv()
    {
        throw new NotImplementedException();
    }

    public System.Collections.Generic.List<uint> GetAllItemSlotsByTid(uint a0)
    {
        throw new NotImplementedException();
    }

    public System.Collections.Generic.List<UEIvtrItem> GetAllItemsByIDClassWithItemIndexs(IVTR_ITEMCLASS a0, out List<int> a1)
    {
        throw new NotImplementedException();
    }

    public void GetAllItemsByTid(uint a0)
    {
        throw new NotImplementedException();
    }

    public List<UEIvtrItem> GetAllSlotItems()
    {
        throw new NotImplementedException();
    }

    public UEIvtrItem GetItem(int a0, bool a1 = false)
    {
        throw new NotImplementedException();
    }

    public int GetItemNumBySlot(int a0)
    {
        throw new NotImplementedException();
    }

    public int GetItemTotalNum(uint a0)
    {
        throw new NotImplementedException();
    }

    public UEIvtrItem GetNearItemBySlot(int a0, bool a1, out int a2, bool a3 = false)
    {
        throw new NotImplementedException();
    }

    public void GetNonEmptySlotNum()
    {
        throw new NotImplementedException();
    }

    public int GetSize()
    {
        throw new NotImplementedException();
    }

    public void InventoryItemChange()
    {
        throw new NotImplementedException();
    }

    public void MoveItem(int a0, int a1, int a2)
    {
        throw new NotImplementedException();
    }

    public void PutItem(int a0, UEIvtrItem a1)
    {
        throw new NotImplementedException();
    }

    public void RemoveAllitemNewTag()
    {
        throw new NotImplementedException();
    }

    public void RemoveItem(int a0, int a1 = 0)
    {
        throw new NotImplementedException();
    }

    public void ResetItems(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public void ResetWithDetailData(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public void Resize(int a0)
    {
        throw new NotImplementedException();
    }

    public int SearchEmpty()
    {
        throw new NotImplementedException();
    }

    public void ShowRemoveItemChatMesseage(string a0, int a1, int a2)
    {
        throw new NotImplementedException();
    }

    public void SortItem(List<SortIvtrItem> a0)
    {
        throw new NotImplementedException();
    }

    public void SwapItem(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public void UnfreezeAllItems()
    {
        throw new NotImplementedException();
    }

    public void UpdateNotify(bool a0)
    {
        throw new NotImplementedException();
    }
}
