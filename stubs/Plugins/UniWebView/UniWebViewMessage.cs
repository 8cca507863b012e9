// Replaces UniWebView's UniWebViewMessage: a "scheme://path?key=value&..." message sent from a page.
using System;
using System.Collections.Generic;

public struct UniWebViewMessage
{
    public string rawMessage;
    public string scheme;
    public string path;
    public Dictionary<string, string> args;

    public UniWebViewMessage(string rawMessage)
    {
        this.rawMessage = rawMessage;
        scheme = string.Empty;
        path = string.Empty;
        args = new Dictionary<string, string>();
        string rest = rawMessage ?? string.Empty;
        int sep = rest.IndexOf("://", StringComparison.Ordinal);
        if (sep >= 0)
        {
            scheme = rest.Substring(0, sep);
            rest = rest.Substring(sep + 3);
        }
        int query = rest.IndexOf('?');
        path = Uri.UnescapeDataString(query >= 0 ? rest.Substring(0, query) : rest);
        if (query >= 0)
        {
            foreach (string pair in rest.Substring(query + 1).Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string key = Uri.UnescapeDataString(eq >= 0 ? pair.Substring(0, eq) : pair);
                string value = eq >= 0 ? Uri.UnescapeDataString(pair.Substring(eq + 1)) : string.Empty;
                args[key] = value;
            }
        }
    }
}
