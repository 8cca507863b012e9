namespace UEngine
{
    /// <summary>
    /// Resource load level the start picks for the device (UEMainFrame.GetResourceLoadLevel).
    /// </summary>
    public enum ResLoadLevel
    {
        Low = 0,
    }
}
