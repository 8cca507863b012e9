/// <summary>
/// A material item (used to reinforce equipment); it has no item class or
/// behaviour of its own beyond the plain item.
/// </summary>
public class UEIvtrEnhanceMaterial : UEIvtrItem
{
    public UEIvtrEnhanceMaterial(uint tid, uint expire)
        : base(tid, expire)
    {
    }
}
