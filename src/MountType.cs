namespace UNT
{
    /// <summary>Second-level tabs of the mount pages.</summary>
    public enum MountType
    {
        MOUNT = 0,
        MOUNTCREST = 1,
        MOUNTSLOT = 2,
        MOUNTCOMMONCULTIVATE = 3,
        MOUNTCOMMONCULTIVATE1 = 4,
        MOUNTCOMMONCULTIVATE2 = 5,
    }
}
