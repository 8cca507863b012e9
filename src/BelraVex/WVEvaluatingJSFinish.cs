namespace BelraVex
{
    /// <summary>
    /// Receives the result of a script run in a web page.
    /// </summary>
    public delegate void WVEvaluatingJSFinish(string result);
}
