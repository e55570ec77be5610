// Stand-in for UniWebView's UniWebViewTransitionEdge: the edge a web view slides in from or out to when shown or hidden.
public enum UniWebViewTransitionEdge
{
    /// <summary>
    /// Only None exists here; UniWebView also names each screen edge.
    /// </summary>
    None
}
