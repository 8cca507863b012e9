using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostPackSet
{
    public void ArrangeInventory(IVTR_TYPE a0)
    {
        throw new NotImplementedException();
    }

    public bool CheckPackRoom(int a0, int a1 = 0, int a2 = 0, bool a3 = false)
    {
        throw new NotImplementedException();
    }

    public UEInventory EquipPack;
    public UEInventory Equipment;
    public bool FindItem(uint a0)
    {
        IVTR_TYPE type;
        int index;
        return FindItem(a0, out type, out index);
    }

    public bool FindItem(uint a0, out IVTR_TYPE a1, out int a2)
    {
        throw new NotImplementedException();
    }

    public void FreezeItem(IVTR_TYPE a0, int a1, bool a2)
    {
        throw new NotImplementedException();
    }

    public UEIvtrItem GetItem(IVTR_TYPE a0, int a1)
    {
        throw new NotImplementedException();
    }

    public int GetItemNum(uint a0, bool a1 = false)
    {
        throw new NotImplementedException();
    }

    public UEInventory GetPack(IVTR_TYPE a0)
    {
        throw new NotImplementedException();
    }

    public IVTR_TYPE GetPackType(uint a0)
    {
        throw new NotImplementedException();
    }

    public bool Init()
    {
        throw new NotImplementedException();
    }

    public bool IsArrangeCoolingdown()
    {
        throw new NotImplementedException();
    }

    public void OnMsgHstPickupItem(int a0, int a1, int a2, int a3, int a4, int a5, IVTR_TYPE a6)
    {
        throw new NotImplementedException();
    }

    public void Release()
    {
        throw new NotImplementedException();
    }

    public void SortInventory(IVTR_TYPE a0)
    {
        throw new NotImplementedException();
    }

    public void SwapItemBetweenPack(IVTR_TYPE a0, IVTR_TYPE a1, int a2, int a3)
    {
        throw new NotImplementedException();
    }
}
