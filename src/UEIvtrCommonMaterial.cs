/// <summary>Common material item (DT_COMMON_MATERIAL_ESSENCE); its template gives no fields beyond the item's own.</summary>
public class UEIvtrCommonMaterial : UEIvtrItem
{
    public UEIvtrCommonMaterial(uint tid, uint expire)
        : base(tid, expire)
    {
    }
}
