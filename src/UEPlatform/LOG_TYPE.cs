namespace UEPlatform
{
    /// <summary>
    /// Where the debug settings send the log; LOG_NO keeps the default.
    /// </summary>
    public enum LOG_TYPE
    {
        LOG_NO = 0,
    }
}
