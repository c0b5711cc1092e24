// Stand-in for the UniWebView plugin: no browser here, so the view keeps its url and settings, and a
// load completes at once with nothing shown.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public event ReceivedMessageDelegate OnReceivedMessage;

    public event LoadCompleteDelegate OnLoadComplete;

    public bool toolBarShow { get; set; }

    public bool backButtonEnable { get; set; }

    public UniWebViewEdgeInsets insets { get; set; }

    public string url { get; set; }

    public void Show(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
    {
        if (finishAction != null)
        {
            finishAction();
        }
    }

    public void Load()
    {
        if (OnLoadComplete != null)
        {
            OnLoadComplete(this, true, null);
        }
    }

    public void EvaluatingJavaScript(string javaScript)
    {
    }
}

public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

public enum UniWebViewTransitionEdge
{
    None,
}

public struct UniWebViewMessage
{
    public string rawMessage { get; private set; }
}

public static class UniWebViewHelper
{
    public static int screenHeight
    {
        get { return Screen.height; }
    }
}
