/*
 * Shows a full-screen UniWebView page for a URL while holding the screen in one fixed orientation,
 * and later removes it and restores the rotation settings. show saves the current auto-rotation
 * flags and the caller's callbacks in static fields, then locks the orientation. Two frames later,
 * through FrameDelayCall, it creates the view once and wires load and message events to those
 * callbacks. breakWeb clears the callbacks and destroys the view, then restores the saved flags
 * two frames later. callWebApi runs script in the current view.
 */
using UnityEngine;
using System;
using SLua;

[CustomLuaClass]//Lua反射需要这个属性
public class AppCenter : MonoBehaviour
{
	
	/// <summary>
	/// Holds the single shared view. While it is non-null, a later show only updates Url and skips
	/// creating another view. It is reset to null when the page asks to close or when breakWeb
	/// destroys it.
	/// </summary>
	public static UniWebView webViewObject = null;
    static int type;
    static ScreenOrientation lastpo;
    /// <summary>
    /// These hold the auto-rotation flags captured by show before it locks the orientation, so that
    /// breakWeb can write them back.
    /// </summary>
    static
    bool  autorotateToLandscapeLeft;
    static
    bool  autorotateToLandscapeRight;
    static
    bool  autorotateToPortrait;
    static
    bool  autorotateToPortraitUpsideDown;
    /// <summary>
    /// These are the callbacks from the most recent show call. Each show replaces them, and
    /// breakWeb clears them.
    /// </summary>
    static Action<bool> funOnLoad;
    static Action<string> funReceivedMessage;

	//安卓用的
	static void setauto()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
    }
    

    static string Url = null;
    //web解析出的链接
    void Start()
    {

    }
    void Update()
    {
        
    }
    /// <summary>
    /// The shorter overloads pass null for any callback they lack. ntype defaults to 0, which
    /// selects landscape.
    /// </summary>
    public static void show(string nURL,int ntype=0)
    {
        show(nURL,ntype,null,null);
    }
    public static void show(string nURL,int ntype,Action<bool> _funOnLoad)
    {
        show(nURL,ntype,_funOnLoad,null);
    }
    public static void show(string nURL,int ntype,Action<string> _funReceivedMessage)
    {
        show(nURL,ntype,null,_funReceivedMessage);
    }
    public static void show(string nURL,int ntype,Action<bool> _funOnLoad,Action<string> _funReceivedMessage)
    {
        lastpo = Screen.orientation;
        autorotateToLandscapeLeft = Screen.autorotateToLandscapeLeft;
        autorotateToLandscapeRight = Screen.autorotateToLandscapeRight;
        autorotateToPortrait = Screen.autorotateToPortrait;
        autorotateToPortraitUpsideDown = Screen.autorotateToPortraitUpsideDown;
        funOnLoad = _funOnLoad;
        funReceivedMessage = _funReceivedMessage;

        // An ntype of 0 locks the screen to LandscapeLeft, and any other value, such as 1, locks
        // it to Portrait. All four auto-rotate flags are turned off so the fixed orientation is
        // held.
        if(ntype == 0)
        {
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else
        {
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.orientation = ScreenOrientation.Portrait;
        }
        
        // This runs two frames after the orientation has been set.
        System.Action call = () => {
            Url = nURL;
            if (webViewObject != null)
                return;
            webViewObject = new GameObject("WebViewObject").AddComponent<UniWebView>();
            webViewObject.toolBarShow = false;
            webViewObject.backButtonEnable = false;
            // Returning true lets the view close, and clearing the reference lets the next show
            // build a new view.
            webViewObject.OnWebViewShouldClose += delegate (UniWebView webView) {
                webViewObject = null;
                return true;
            };
            int webViewMarginBottom = UniWebViewHelper.screenHeight;
            webViewObject.insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
            webViewObject.OnReceivedMessage += receivedMessage;
            webViewObject.OnLoadComplete += onLoadComplete;
            webViewObject.url = Url;
            webViewObject.Show(true, UniWebViewTransitionEdge.None, 0.4f, null);
            webViewObject.Load();
            type = ntype;
        };
        FrameDelayCall.Add(call, 2, null, false, false);
    }

    public static void breakWeb()
    {
        // The callbacks are cleared first so that no later load or message event reaches them.
        funOnLoad = null;
        funReceivedMessage = null;
        if (webViewObject != null)
        {
            DestroyImmediate(webViewObject.gameObject);
            webViewObject = null;
        }
        // The flags are restored after a two-frame delay, but the orientation is always set back
        // to LandscapeLeft, whatever it was before show.
        System.Action call = () => {
            Screen.autorotateToLandscapeLeft = autorotateToLandscapeLeft;
            Screen.autorotateToLandscapeRight = autorotateToLandscapeRight;
            Screen.autorotateToPortrait = autorotateToPortrait;
            Screen.autorotateToPortraitUpsideDown = autorotateToPortraitUpsideDown;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        };
        FrameDelayCall.Add(call, 2, null, false, false);
        SVHUDManager.dismiss();
    }

    /// <summary>
    /// Only the success flag is passed on; errorMessage is dropped.
    /// </summary>
    static void onLoadComplete(UniWebView webView, bool success, string errorMessage){
        if(funOnLoad!=null){
            funOnLoad(success);
        }
    }
    static void receivedMessage(UniWebView webView, UniWebViewMessage message){
        
        if(funReceivedMessage!=null){
            funReceivedMessage(message.rawMessage);
        }
    }

    static void handlerRunApp(string data)
    {
    }
    /// <summary>
    /// This needs a live view; if webViewObject is null, the call throws a NullReferenceException.
    /// </summary>
    public static void callWebApi(string js)
    {
        webViewObject.EvaluatingJavaScript(js);
    }
    public static void CheckNewApp()
    {
        
    }
    public static void CheckResult(object data)
    {
    }
}
