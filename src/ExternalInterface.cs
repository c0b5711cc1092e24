/*
 * Bridges Unity script code and the Android Java layer. Outgoing requests go through callExtern,
 * which makes sure a persistent agent GameObject exists and then calls unityCall on the current
 * activity. The overload that takes a handler files it in cmdTable under a fresh id. Replies come
 * back as JSON strings: androidCallBack hands them to iosCallBack, which runs and removes the
 * matching handler, while ExternalCall routes SDK notifications by their Constants id. The
 * remaining static helpers call static methods on the Java ExternalCall class directly and return
 * its result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLua;

using AOT;

/// <summary>
/// CustomLuaClass exposes this type to Lua through SLua; the public instance methods that take one
/// string are the reply entry points on the agent object that checkAgent creates.
/// </summary>
[CustomLuaClass]
public class ExternalInterface : MonoBehaviour {

    #region 对应native层的CMD

    /// <summary>
    /// These native command ids form a separate numbering from the 1000-based ids in Constants and
    /// are passed straight through as the cmd argument.
    /// </summary>
    public const int CMDID_UNITY_AND_IOS = 0; //call login..
    public const int CMDID_UNITY_AND_IOS_GET_IAP_LIST = 6;//list of in-app-purchase
    public const int CMDID_UNITY_AND_IOS_PAY_ITEM = 7;//pay for the IAP item
    public const int CMDID_UNITY_AND_IOS_PAY_ITEM_CHECK = 8;//check pay callback
    public const int CMDID_UNITY_AND_IOS_STAT = 9;//stat info

    public const int CMDID_UNITY_AND_IOS_GET_FACEBOOK_NON_FRIEND_LIST = 123; //exclude friend list
    
    #region fackbook
    

    /// <summary>
    /// Some commands also have a string name alongside their numeric id.
    /// </summary>
    public const string CMD_UNITY_AND_IOS_FACEBOOK_LOGIN = "facebooklogin";
    public const int CMDID_UNITY_AND_IOS_FACEBOOK_INVITE_ALL = 2;
    public const int CMDID_UNITY_AND_IOS_FACEBOOK_INVITE = 3;

    public const string CMD_UNITY_AND_IOS_FACEBOOK_INVITE_ALL = "inviteall";
    public const string CMD_UNITY_AND_IOS_FACEBOOK_INVITE = "invite";
    public const string CMD_UNITY_AND_IOS_FACEBOOK_SEND_FEED = "publish_feed";
    public const int CMDID_UNITY_AND_IOS_FACEBOOK_SEND_FEED = 4;

    public const int CMDID_UNITY_AND_IOS_UPLOAD_PICTURE = 5;

    #endregion

    #region QQ&Weixin platform method

    public const int CMDID_UNITY_AND_IOS_QQ_LOGIN = 10;
    public const int CMDID_UNITY_AND_IOS_QQ_INVITE = 11;
    public const int CMDID_UNITY_AND_IOS_QQ_QZONE_SHARE = 12;
    public const int CMDID_UNITY_AND_IOS_QQ_WEIBO_SHARE = 13;
    #endregion
    
    public const int CMDID_UNITY_AND_IOS_GET_CURRENT_LOCAL_COUNTRY = 14;

    public const int CMDID_UNITY_AND_IOS_SV_HUD_SHOW = 15;
    public const int CMDID_UNITY_AND_IOS_SV_HUD_DISMISS = 16;

    public const int CMDID_UNITY_AND_IOS_APPURL_CHECK = 17;
    public const int CMDID_UNITY_AND_IOS_RUN_APP = 18;

    public const int CMDID_UNITY_AND_IOS_FACEBOOK_SHARE = 21;

    public const int CMDID_UNITY_AND_IOS_SINA_WEIBO_SHARE = 22;
    public const int CMDID_UNITY_AND_IOS_TENCENT_WEIBO_SHARE = 23;
    public const int CMDID_UNITY_AND_IOS_WECHAT_SHARE = 24;
    public const int CMDID_UNITY_AND_IOS_EMAIL_SHARE = 25;
    public const int CMDID_UNITY_AND_IOS_WECHATFRIEND_SHARE = 26;

    public const int CMDID_UNITY_AND_IOS_GET_BATTERY = 27;
    public const int CMDID_UNITY_AND_IOS_RATE_APP = 30;

    public const int CMDID_UNITY_AND_IOS_CALL_ADDTHIS = 37;
    public const int CMDID_UNITY_AND_IOS_PUSH_TAG = 40;


    public const int CMDID_UNITY_AND_IOS_JPUSH_TAG = 110;
	public const int CMDID_UNITY_AND_IOS_LOCAL_LANGUAGE = 111;//local of language

	public const int  CMDID_UNITY_AND_IOS_GET_DEVICEID = 122;
	
	public const int CMDID_UNITY_AND_ANDROID_DOWNLOAD = 100;
    public const int CMDID_UNITY_AND_ANDROID_SMS_PAY = 101;
    public const int CMDID_UNITY_AND_ANDROID_BAIDU_LOGIN = 102;
    public const int CMDID_UNITY_AND_ANDROID_BAIDU_PAY = 103;

	public const int CMDID_UNITY_AND_PERMISSION_REQUEST = 1;//to get enough permission

    public const int CMDID_UNITY_PURCHASE = 225;
    public const int CMDID_UNITY_ALIPAY = 227;
    
    public const int CMDID_SHOW_APP_PAGE = 200;
    
    public const int CMDID_UNITY_CALL_MESSAGE = 228;

	public const int CMDID_UNITY_COPY_CLIPBOARD = 229;
	public const int CMDID_UNITY_GET_CLIPBOARD = 230;
	
	/// <summary>
	/// Prefix that marks this class's debug log lines.
	/// </summary>
	private const string LOG_TAG = "ExternalInterface => ";

    #endregion

    #region iOS登陆和支付
    /// <summary>
    /// Signature that native code uses to report a result back: the id issued by callExtern and a
    /// data string.
    /// </summary>
    public delegate void iosCallBackDelegate(int cmdid, string data);
    
    /// <summary>
    /// MonoPInvokeCallback is needed under ahead-of-time compilation so that this static method can
    /// be handed to native code as a function pointer.
    /// </summary>
    [MonoPInvokeCallback(typeof(iosCallBackDelegate))]
    public static void iosCallBack(int cmdid, string data)
    {
        
        DebugTool.Log(string.Format("ioscallback:cmdid:{0},data:{1}", cmdid, data));

        // The cmdid looked up here is the counter id that callExtern issued, not a command
        // constant, so the native side must echo that id back.
        if(cmdTable.ContainsKey(cmdid))
        {
            DebugTool.Log("foundCmd");
            
            var d = cmdTable[cmdid];
            // A handler of any other delegate type, or a null one, becomes null and is skipped,
            // but its entry is still removed below.
            var callback = d as ExternalInterfaceCallback;
            
            if (callback != null)
            {
                callback(data);
            }
            // Each entry is one-shot, so a second reply carrying the same id finds nothing and
            // does nothing.
            cmdTable.Remove(cmdid);
        }
    }
    #endregion

	/// <summary>
	/// This helper and the similar ones below create a new AndroidJavaClass on every call; only
	/// GetExternalCall reuses a cached instance.
	/// </summary>
	public static string getTextToClipboard()
	{
		AndroidJavaClass agent = new AndroidJavaClass ("com.gardevio.tools.ExternalCall");
		return agent.CallStatic<string>("getTextToClipboard");
	}
	
    public static int getPlatform()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        return agent.CallStatic<int>("getPlatform");
    }

    //手机平台
    public static string getAdPlatform()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        return agent.CallStatic<string>("getAdPlatform");
    }

    public static string _GetCFBundleID()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        return agent.CallStatic<string>("getPackageName");
    }

    public static bool needClearData()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        return agent.CallStatic<bool>("needClearData");
    }


    /// <summary>
    /// Ignores idstr and always returns an empty string.
    /// </summary>
    private static string _GetCyradorUDID(string idstr)
    {
        return string.Empty;
    }

    public static string getIMEI()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        return agent.CallStatic<string>("getIMEI");
    }

    //版本编号
    public static string getVersionCode()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        int ver = agent.CallStatic<int>("getVersionCode");
        // Turns the Java integer version code into a string by concatenation, so 42 becomes "42".
        string strVer = ver + string.Empty;
        return strVer;
    }

    //版本名称
    public static string _GetVersion()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");        
        return agent.CallStatic<string>("getVersionName");
    }

    #region iOS安卓的UDID

    /// <summary>
    /// Comes from Unity's SystemInfo rather than from the Java layer.
    /// </summary>
    public static string CyradorUDID
    {
        get
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }

    public static void callExtern(int cmd, ExternalInterfaceCallback handler)
    {
        // Sends an empty string as the payload when the caller has none.
        callExtern(cmd, handler, string.Empty);
    }

    public static void callExtern(int cmd, ExternalInterfaceCallback handler, string data)
    {
        // The agent object must exist before the request goes out, because replies are delivered
        // to its component.
        checkAgent();

        // The id is pre-incremented, so the first request gets 1; the handler is registered before
        // the native call so that an immediate reply can already find it.
        int id = ++idcount;
        cmdTable.Add(id, handler);

        DebugTool.Log("callExtern" + cmd + "  " + id + "  " + data);
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jo != null)
        {
            AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // This three-argument unityCall carries the reply id; the two-argument form in the
            // overload below carries none.
            currentActivity.Call("unityCall", cmd, id, data);

        }
    }

    public static string BundleID
    {
        get
        {
            return m_bundleVersion;
        }
    }

    protected static string m_bundleVersion;
    protected static string m_openid;

    /// <summary>
    /// Fire-and-forget: no id or handler is registered, so any reply cannot be matched through
    /// cmdTable; data defaults to null.
    /// </summary>
    public static void callExtern(int cmd, string data = null)
    {
        DebugTool.Log(LOG_TAG + "callExternal(" + cmd + ")");
        Debug.LogError("android call---->" + cmd+"data---->:"+data);
        
        checkAgent();
        
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jo != null)
        {
            AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("unityCall", cmd, data);           
        }
    }

    /// <summary>
    /// Only ever increases and is never reset, so each request in a session gets a distinct id.
    /// </summary>
    private static int idcount = 0;

    /// <summary>
    /// Holds the handlers of requests still awaiting a reply; an entry stays until a reply with its
    /// id arrives.
    /// </summary>
    private static Dictionary<int, System.Delegate> cmdTable = new Dictionary<int, System.Delegate>();

    public static bool isInited = false;
    private static GameObject mInstance = null;
    /// <summary>
    /// Lazily created by GetExternalCall and shared by the JPush methods.
    /// </summary>
    private static AndroidJavaClass mExternalCall = null;

    /// <summary>
    /// First reuses an object already named _EXTERN_AGENT, for example one that exists in the
    /// scene; otherwise it creates one, marks it to survive scene loads and attaches this component
    /// so it can receive replies.
    /// </summary>
    public static void checkAgent()
    {
        if (mInstance == null)
        {
            GameObject obj = GameObject.Find("_EXTERN_AGENT");
            if (obj != null)
            {
                mInstance = obj;
            }
            else 
            {
                mInstance = new GameObject("_EXTERN_AGENT");            
                DontDestroyOnLoad(mInstance);

				mInstance.AddComponent<ExternalInterface>();
            }
        } 
    }

    public void androidCallBack(string data)
    {
        Hashtable hashData = MiniJsonExtensions.hashtableFromJson(data);
        // The JSON parser yields numbers as double, so "cmdid":3 arrives as 3.0 and is cast back
        // to 3 before lookup.
        iosCallBack((int)(double)hashData["cmdid"], hashData["data"].ToString());
    }

	/// <summary>
	/// Reads firstInstallTime from the app's own PackageInfo, queried with flags 0, and returns it
	/// as a string of digits.
	/// </summary>
	public static string installTime {
		get {
			AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = jcls.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject pm = activity.Call<AndroidJavaObject>("getPackageManager"); 
			string package = activity.Call<string>("getPackageName"); 
			AndroidJavaObject info = pm.Call<AndroidJavaObject>("getPackageInfo",package,0);
			string firstInstallationTime  = info.Get<long>("firstInstallTime").ToString();
			Debug.LogError("Package Installed Time>>>>>>>>"+firstInstallationTime);
			return firstInstallationTime;
		}
	}

    /// <summary>
    /// Creates the Java class handle on first use and returns the same instance afterwards.
    /// </summary>
    private static AndroidJavaClass GetExternalCall()
    {
        if (mExternalCall == null)
        {
            mExternalCall = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        }
        return mExternalCall;
    }

    public void PayCheckCallBack(string data)
    {
        Debug.Log("onPayFinish___lol" + data);
        Hashtable table = MiniJSON.jsonDecode(data) as Hashtable;
        // Only a status of "0" is acted on, and then only by writing a log line.
        if (table.ContainsKey("status"))
        {          
            if (table["status"].ToString().Equals("0"))
            {
                Debug.LogError("payCheckCallBack-----------");
            }
        }
    }

    /// <summary>
    /// Receives SDK notifications as JSON holding a cmdid and a data object; a null input is
    /// ignored, and cmdid goes through double to int as in androidCallBack.
    /// </summary>
    public void ExternalCall(string data)
    {

        if (data == null)
        {
            return;
        }

        DebugTool.Log(LOG_TAG + "ExternalCall(" + data + string.Empty);

        Hashtable hashData = MiniJsonExtensions.hashtableFromJson(data);

        int cmdid = (int)(double)hashData["cmdid"];
        
        // Re-serialized to JSON below, so each Notify method receives only the inner data object
        // as a string.
        Hashtable callbackData = hashData["data"] as Hashtable;

        DebugTool.Log(LOG_TAG + "ExternalCall(" + cmdid + "," + callbackData + ")");
        // Only the listed Constants ids have a case; any other id falls to default and is dropped.
        switch (cmdid)
        {
            case Constants.CMDID_ACU_SDK_LOGIN_FINISH:
                {
                    NotifySDKLoginCallback(callbackData.toJson());
                    break;
                }
            case Constants.CMDID_ACU_SDK_PAY_FINISH:
                {
                    NotifySDKPayCallBack(callbackData.toJson());
                    break;
                }
            case Constants.CMDID_ACU_NOTIFY_PAY_CHECKED_OVER:
                {
                    NotifyPayCheckedOver(callbackData.toJson());
                    break;
                }

            case Constants.CMDID_ACU_GET_PRODUCTS_FINISH:
                {
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Places the platform login.
    /// 平台登陆方法
    /// </summary>
    /// <param name="platformType">Platform type.</param>
    public static void PlacePlatformLogin(PlatformType platformType = PlatformType.PLATFORM_UNDEFINE)
    {
        DebugTool.Log("ExternallInterface => PlaceLogin:" + platformType);
		// With no platform given, the request carries no payload; otherwise it sends a JSON object
		// whose "platform" field is the table code, for example {"platform":"pf_google"}.
		if(platformType == PlatformType.PLATFORM_UNDEFINE)
        {
            callExtern(Constants.CMDID_UCA_LOGIN);
        }
        else
        {
            callExtern(Constants.CMDID_UCA_LOGIN, new Hashtable(){
                { "platform", platformType.NormalizePlatform() }
            }.toJson());
        }
    }

    /// <summary>
    /// Builds its payload the same way as PlacePlatformLogin, but sends the logout command.
    /// </summary>
    public static void PlacePlatformLogout(PlatformType platformType = PlatformType.PLATFORM_UNDEFINE)
    {
        DebugTool.Log("ExternallInterface => PlatcePlatformLogout:" + platformType);
        if (platformType == PlatformType.PLATFORM_UNDEFINE)
        {
            callExtern(Constants.CMDID_UCA_LOGOUT);
        }
        else
        {
            callExtern(Constants.CMDID_UCA_LOGOUT, new Hashtable(){
                { "platform", platformType.NormalizePlatform() }
            }.toJson());
        }
    }

    public void androidCallLogout(string str) {
        Debug.Log("androidCallLougt!");
    }

    public static void PlacePlatformPayment(string billData)
    {
        // billData is sent through unchanged and no handler is registered for the reply.
        callExtern(Constants.CMDID_UCA_PAY, billData);
    }

    /// <summary>
    /// Builds its payload the same way as PlacePlatformLogin, but sends the product-list command.
    /// </summary>
    public static void GetPlatformPrudocts(PlatformType platformType)
    {
        DebugTool.Log("ExternallInterface => Get platform products:" + platformType);

        if (platformType == PlatformType.PLATFORM_UNDEFINE)
        {
            callExtern(Constants.CMDID_UCA_GET_PRODUCT);
        }
        else
        {
            callExtern(Constants.CMDID_UCA_GET_PRODUCT, new Hashtable(){
                { "platform", platformType.NormalizePlatform() }
            }.toJson());
        }
    }

    /// <summary>
    /// Calls the on login finished.
    /// 登陆过程完整通知原生，原生需要发起给前端登陆结果校验通知
    /// </summary>
    public static void CallOnLoginFinished(string data)
    {
        // Hands the login result data to the Java layer unchanged, with no reply handler.
        callExtern(Constants.CMDID_UCA_HTTP_LOGIN_FINISHED, data);
    }

    private static void NotifySDKLoginCallback(string data)
    {
    }

    private static void NotifySDKPayCallBack(string data)
    {
    }

    private static void NotifyPayCheckedOver(string data)
    {
    }

    /// <summary>
    /// The hashing itself runs in the Java method encryptSHA; this method only passes the content
    /// in and returns the result.
    /// </summary>
    public static string EncryptSHA(string content)
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        if (agent != null)
        {
            object[] args = new object[1] { content };
            return agent.CallStatic<string>("encryptSHA", args);
        }
        return content;
    }

    public static int GetFakePlatform()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        return agent.CallStatic<int>("getFakePlatform");
    }

    /// <summary>
    /// Android进度条
    /// android call JDK层显示、小时进度条
    /// </summary>
    public static void showAndriodProgress()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        agent.CallStatic("showAndriodProgress");
    }

    /// <summary>
    /// Android进度条
    /// dismiss android call
    /// </summary>
    public static void dismissAndroidProgress()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        agent.CallStatic("dismissAndroidProgress");
    }

    /// <summary>
    /// Gets the channel identifier.
    /// call JDK获取渠道 id
    /// </summary>
    /// <returns>The channel identifier.</returns>
    public static string getChannelId()
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        return agent.CallStatic<string>("getChannelId");
    }

    /// <summary>
    /// Passes the url to the Java method startUserFeedbackPage as its single argument.
    /// </summary>
    public static void StartFeedbackPage(string url)
    {
        AndroidJavaClass agent = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        if (agent != null)
        {
            object[] paras = new object[1];
            paras[0] = url;
            agent.CallStatic("startUserFeedbackPage", paras);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Sets the Jpu sh alias and tags. Native调用处理
    /// </summary>
    public static void SetJPushAliasAndTagsNew(string _alias, string _tags)
    {
        Debug.Log("ExternalInterface => SetJPushAliasAndTagsNew()");
        Debug.Log("SetJPushAliasAndTagsNew()--UNITY_ANDROID");
        // _tags must be a JSON object whose values become the tag list; a value that does not
        // decode to an object leaves tags null and the loop below throws.
        string tagStr = string.Empty;

        var tags = MiniJSON.jsonDecode(_tags) as Hashtable;
        foreach (DictionaryEntry tag in tags)
        {
            // The values are joined in Hashtable enumeration order, which need not match their
            // order in the JSON text, each followed by a comma.
            tagStr = tagStr + tag.Value.ToString() + ",";
        }
        // Drops the trailing comma, so values "en" and "1.2" give "en,1.2"; an empty object leaves
        // an empty string.
        string tagSet = tagStr.Length > 0 ? tagStr.Remove(tagStr.Length - 1) : tagStr;

        JPush.JPushBinding.setTags(tagSet);
        JPush.JPushBinding.setAlias(_alias);

        Hashtable tagdatas = new Hashtable();
        foreach (DictionaryEntry tag in tags)
        {
			// Rebuilds the same keys and values as strings so that the Java layer receives a flat
			// string-to-string JSON object.
			tagdatas.Add(tag.Key.ToString(), tag.Value.ToString());
        }

		object[] parm = {
			MiniJsonExtensions.toJson(tagdatas)
		};
        
        GetExternalCall().CallStatic("setJPushAliasAndTags", parm);
    }

    public static void SetJPushAliasAndTags(string user_id, string lang, string platform, string version)
    {
        Debug.Log("ExternalInterface => SetJPushAliasAndTags()");
        // Sets the tags in a fixed order of language, version, platform and uses the user id as
        // the alias.
        JPush.JPushBinding.setTags(lang + "," + version + "," + platform);
        JPush.JPushBinding.setAlias(user_id);

        // The Java layer receives the same four values under named keys: user_id, language,
        // platform and version.
        Hashtable tags = new Hashtable();
        tags.Add("user_id", user_id);
        tags.Add("language", lang);
        tags.Add("platform", platform);
        tags.Add("version", version);
        object[] parm = { MiniJsonExtensions.toJson(tags) };
        GetExternalCall().CallStatic("setJPushAliasAndTags", parm);


    }

    /// <summary>
    /// Toshares the application.
    /// 分享游戏到朋友圈
    /// </summary>
    /// <param name="shareData">Share data.</param>
    public static void ToShareApplication(string shareData, ExternalInterfaceCallback callback = null)
    {
        DebugTool.Log(LOG_TAG + "Share Application." + shareData);

        // The callback is registered even when it is null; the reply still removes its entry and
        // nothing is invoked.
        callExtern(Constants.CMDID_UCT_SHARE_APPLICATION, callback, shareData);
    }

    public static string GetSimType()
    {
        // Always returns "unknow"; no device query is made.
        string simType = "unknow";

        return simType;
    }

    #endregion
}
