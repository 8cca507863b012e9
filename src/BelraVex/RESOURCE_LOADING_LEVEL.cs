namespace BelraVex
{
    /// <summary>
    /// Loading profile of the resource manager, from the fastest (most memory) to the slowest
    /// (least memory). Code compares levels by order (>= SLOW, >= UN_BUNDLE_LIFE_ASSET_LOAD).
    /// </summary>
    public enum RESOURCE_LOADING_LEVEL
    {
        FASTEST = 0,
        HIGH = 1,
        COMMONLY = 2,
        NORMAL = 3,
        SLOW = 4,
        UN_BUNDLE_LIFE_ASSET_LOAD = 5,
    }
}
