namespace UEPlatform
{
    /// <summary>
    /// Device grades for the general setting level (0 low, 1 middle, 2 high).
    /// </summary>
    public enum SETTING_LEVEL
    {
        LEVEL_LOW = 0,
        LEVEL_MIDDLE = 1,
        LEVEL_HIGH = 2,
    }
}
