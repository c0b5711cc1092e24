// Stand-in for the UniWebView plugin: no browser here, so the view keeps its url and settings, a
// load completes at once with nothing shown, and a tap on the view is the page's close link.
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

    // The console's tap on the view is the page's own close link: the page sends its close
    // message, then asks the view to close.
    void OnClick()
    {
        if (OnReceivedMessage != null)
        {
            OnReceivedMessage(this, new UniWebViewMessage("uniwebview://close"));
        }
        if (OnWebViewShouldClose == null || OnWebViewShouldClose(this))
        {
            Destroy(gameObject);
        }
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
    public UniWebViewMessage(string raw)
    {
        rawMessage = raw;
    }

    public string rawMessage { get; private set; }
}

public static class UniWebViewHelper
{
    public static int screenHeight
    {
        get { return Screen.height; }
    }
}
