/// <summary>Log of special events (voice upload and the like) to the error channel.</summary>
public static class UESpecialLogMan
{
    public static void LogError(string msg)
    {
        BelraVex.UELogMan.LogError(msg, BelraVex.LoggerFile.LF_DEFAULT);
    }
}
