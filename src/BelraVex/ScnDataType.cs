namespace BelraVex
{
    /// <summary>
    /// Kind of scene data (UEScnData): bezier paths, regions, routing points.
    /// </summary>
    public enum ScnDataType
    {
        SDT_BEZIER = 0,
        SDT_REGION = 1,
        SDT_ROUTING = 2,
    }
}
