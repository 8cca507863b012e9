/// <summary>
/// One move of an inventory sort: the item at srcIndex goes to dstIndex.
/// </summary>
public class SortIvtrItem
{
    public int srcIndex;
    public int dstIndex;

    public SortIvtrItem(int src, int dst)
    {
        srcIndex = src;
        dstIndex = dst;
    }
}
