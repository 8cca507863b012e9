namespace BelraVex
{
    /// <summary>
    /// Shape of a scene region (UEScnDataRegion).
    /// </summary>
    public enum REGION_SHAPE
    {
        SHAPE_CIRCLE = 0,
        SHAPE_RECT = 1,
        SHAPE_POLYGON = 2,
    }
}
