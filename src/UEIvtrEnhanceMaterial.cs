/// <summary>Enhance material item (DT_ENHANCE_ITEM_ESSENCE); its template gives no fields beyond the item's own.</summary>
public class UEIvtrEnhanceMaterial : UEIvtrItem
{
    public UEIvtrEnhanceMaterial(uint tid, uint expire)
        : base(tid, expire)
    {
    }
}
