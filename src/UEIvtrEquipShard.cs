/// <summary>
/// Equipment-shard item: it only sets its ClassID, and all other data comes from UEIvtrItem.
/// </summary>
public class UEIvtrEquipShard : UEIvtrItem
{
    public UEIvtrEquipShard(uint tid,uint expire):base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_EQUIPSHARD;
    }
}
