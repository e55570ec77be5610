// Stand-in for the UniWebView plug-in's web view component: keeps its url, pages, visibility and settings; its events fire when the host passes in a page message or key.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event ReceivedMessageDelegate OnReceivedMessage;
    public event ReceivedKeyCodeDelegate OnReceivedKeyCode;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

    private readonly Stack<string> _backList = new Stack<string>();
    private readonly HashSet<string> _cache = new HashSet<string>();

    public string url { get; set; }

    public bool backButtonEnable { get; set; }

    // The page on screen, the text of the loading spinner, whether the view is shown or loading, and the insets it was laid out with.
    public string currentUrl { get; private set; }

    public string spinnerLabelText { get; private set; }

    public bool isShowing { get; private set; }

    public bool isLoading { get; private set; }

    public UniWebViewEdgeInsets insets { get; private set; }

    public void Load()
    {
        if (currentUrl != null)
        {
            _backList.Push(currentUrl);
        }
        currentUrl = url;
        isLoading = true;
        if (url != null)
        {
            _cache.Add(url);
        }
    }

    public void Stop()
    {
        isLoading = false;
    }

    public bool CanGoBack()
    {
        return _backList.Count > 0;
    }

    public void GoBack()
    {
        if (_backList.Count > 0)
        {
            currentUrl = _backList.Pop();
            isLoading = true;
        }
    }

    public void CleanCache()
    {
        _cache.Clear();
    }

    public void SetSpinnerLabelText(string text)
    {
        spinnerLabelText = text;
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        if (InsetsForScreenOreitation != null)
        {
            insets = InsetsForScreenOreitation(this, UniWebViewOrientation.Portrait);
        }
        isShowing = true;
        if (finishAction != null)
        {
            finishAction();
        }
    }

    public void Hide(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        isShowing = false;
        if (finishAction != null)
        {
            finishAction();
        }
    }

    // Called by the native side (UnitySendMessage) when the page opens a "uniwebview://" link.
    public void ReceivedMessage(string rawMessage)
    {
        if (OnReceivedMessage != null)
        {
            OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
        }
    }

    // Called by the native side (UnitySendMessage) when a key is pressed while the web view has focus.
    public void ReceivedKeyCode(string keyCode)
    {
        if (OnReceivedKeyCode != null)
        {
            OnReceivedKeyCode(this, int.Parse(keyCode, CultureInfo.InvariantCulture));
        }
    }
}
