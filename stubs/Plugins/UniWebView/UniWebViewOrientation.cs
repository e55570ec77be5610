// Stand-in for UniWebView's UniWebViewOrientation: the screen orientation the web view asks insets for.
public enum UniWebViewOrientation
{
    /// <summary>
    /// Only Portrait exists here; UniWebView also has a landscape value.
    /// </summary>
    Portrait
}
