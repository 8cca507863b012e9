/// <summary>Common material item (DT_COMMON_MATERIAL_ESSENCE); its template gives no fields beyond the item's own.</summary>
public class UEIvtrCommonMaterial : UEIvtrItem
{
    public UEIvtrCommonMaterial(uint tid, uint expire)
        : base(tid, expire)
    {
        // name, price, pile limit ... from the template, as the other items take theirs
        DataMan dm = UEGlobal.GetGame() != null ? UEGlobal.GetDataMan() : null;
        DATA_TYPE dt;
        COMMON_MATERIAL_ESSENCE essence = dm != null ? dm.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out dt) as COMMON_MATERIAL_ESSENCE : null;
        if (essence != null)
        {
            InitItemCommonData(essence.item_prop);
            Name = essence.name;
        }
    }
}
