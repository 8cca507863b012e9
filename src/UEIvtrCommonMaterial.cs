/// <summary>
/// A material item (of common use); it has no item class or
/// behaviour of its own beyond the plain item.
/// </summary>
public class UEIvtrCommonMaterial : UEIvtrItem
{
    public UEIvtrCommonMaterial(uint tid, uint expire)
        : base(tid, expire)
    {
    }
}
