// Stand-in for UniWebViewMessage: a page message URL "scheme://path?key=value&..." split into its parts.
using System;
using System.Collections.Generic;

public class UniWebViewMessage
{
    public string rawMessage { get; private set; }
    public string path { get; private set; }
    public Dictionary<string, string> args { get; private set; }

    public UniWebViewMessage(string rawMessage)
    {
        this.rawMessage = rawMessage;
        args = new Dictionary<string, string>();
        int schemeEnd = rawMessage.IndexOf("://", StringComparison.Ordinal);
        string rest = schemeEnd < 0 ? rawMessage : rawMessage.Substring(schemeEnd + 3);
        int mark = rest.IndexOf('?');
        path = Uri.UnescapeDataString((mark < 0 ? rest : rest.Substring(0, mark)).TrimEnd('/'));
        if (mark < 0)
        {
            return;
        }
        foreach (string pair in rest.Substring(mark + 1).Split('&'))
        {
            if (pair.Length == 0)
            {
                continue;
            }
            int eq = pair.IndexOf('=');
            string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
            args[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
        }
    }
}
