namespace BelraVex
{
    /// <summary>
    /// Log file a message goes to (UELogMan).
    /// </summary>
    public enum LoggerFile
    {
        LF_DEFAULT = 0,
    }
}
