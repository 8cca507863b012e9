// Replaces UniWebView's UniWebViewMessage: a "scheme://path?key=value&..." message sent from a page.
using System.Collections.Generic;

public struct UniWebViewMessage
{
    public string rawMessage;
    public string scheme;
    public string path;
    public Dictionary<string, string> args;
}
