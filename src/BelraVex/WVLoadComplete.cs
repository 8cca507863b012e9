namespace BelraVex
{
    /// <summary>
    /// Told when a web page has loaded (or failed, with the error).
    /// </summary>
    public delegate void WVLoadComplete(bool success, string errorMessage);
}
