namespace BelraVex
{
    /// <summary>
    /// Receives the messages a web page sends.
    /// </summary>
    public delegate void WVReceiveDelegate(WebViewMessage msg);
}
