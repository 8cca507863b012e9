/// <summary>How a water mark is placed on a screenshot.</summary>
public enum UEWaterMarkType
{
    WMT_FIXED = 0,
    WMT_FLEX = 1,
    WMT_SHARE = 2,
}
