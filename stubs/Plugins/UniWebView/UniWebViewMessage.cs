// Stand-in for UniWebView's UniWebViewMessage: a "scheme://path?key=value&..." link from a page, split into path and arguments.
using System;
using System.Collections.Generic;

public struct UniWebViewMessage
{
    /// <summary>
    /// Only the path and the arguments are kept here, whereas UniWebView's own message also exposes
    /// the raw message and its scheme.
    /// </summary>
    private readonly string _path;
    private readonly Dictionary<string, string> _args;

    public UniWebViewMessage(string rawMessage)
    {
        _args = new Dictionary<string, string>();
        string rest = rawMessage ?? string.Empty;
        int schemeEnd = rest.IndexOf("://", StringComparison.Ordinal);
        if (schemeEnd >= 0)
        {
            rest = rest.Substring(schemeEnd + 3);
        }
        int queryStart = rest.IndexOf('?');
        string query = string.Empty;
        if (queryStart >= 0)
        {
            query = rest.Substring(queryStart + 1);
            rest = rest.Substring(0, queryStart);
        }
        _path = Uri.UnescapeDataString(rest.TrimEnd('/'));
        foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int equals = pair.IndexOf('=');
            string key = equals >= 0 ? pair.Substring(0, equals) : pair;
            string value = equals >= 0 ? pair.Substring(equals + 1) : string.Empty;
            _args[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
        }
    }

    public string path
    {
        get { return _path; }
    }

    public Dictionary<string, string> args
    {
        get { return _args; }
    }
}
