/*
 * Inventory item whose only specialization is the lottery class ID.
 */
using UnityEngine;
using System.Security.Cryptography;

// 彩票类
public class UEIvtrLottery : UEIvtrItem
{
    public UEIvtrLottery(uint tid, uint expire):
        base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_LOTTERY;
    }
}
