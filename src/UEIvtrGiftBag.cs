/*
 * Inventory item whose only specialization is the gift bag class ID.
 */
using UEngine;

// 礼包
public class UEIvtrGiftBag : UEIvtrItem
{
    public UEIvtrGiftBag(uint tid, uint expire):
        base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_GIFTBAG;
    }
}
