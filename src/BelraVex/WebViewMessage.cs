using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// A message a web page sends to the game (scheme://path?args), as DlgWebView passes it on.
    /// </summary>
    public class WebViewMessage
    {
        public string scheme;
        public string path;
        public Dictionary<string, string> args;
    }
}
