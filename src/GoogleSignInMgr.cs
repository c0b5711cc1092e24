/*
 * Static, Lua-exposed bridge to the Android Java class com.ml.googlelogin.GoogleSignInMgr: each
 * method calls one static Java method by name. Login results come back through a GoogleComponent
 * that holds the caller's callback. GoogleLogin runs the init step itself on first use.
 */
using UnityEngine;
using GoogleSignIn.Unity;
using SLua;
[SLua.CustomLuaClass]
public static class GoogleSignInMgr {

	public static GoogleComponent googlecomponent;
	private static bool isInit = false;
	
	static AndroidJavaClass gLAgent;
	static string AndroidGPackage = "com.ml.googlelogin.GoogleSignInMgr";
	private static AndroidJavaClass GLAgent {
		get {
			if (gLAgent == null) {
				gLAgent = new AndroidJavaClass (AndroidGPackage);
			}
			return gLAgent;
		}
	}
	public static void GoogleLoginInit() {
        isInit = true;
		if (googlecomponent == null) {
			// A component is added only while this static field is null, so a repeated
			// GoogleLoginInit call reuses the first one and only calls GoogleInit again.
			googlecomponent = GoogleSignIn.Unity.GoogleFactory.AddComponent<GoogleComponent>();
		}
		GLAgent.CallStatic("GoogleInit");
	}

	public static void GoogleLogin(GLoginCallback callback = null) {
        // Running GoogleLoginInit here ensures googlecomponent exists before the callback is
        // stored on it.
        if (!isInit)
        {
            isInit = true;
            GoogleLoginInit();
        }
        googlecomponent.setLoginCallback(callback);
		GLAgent.CallStatic("GoogleLogin");
    }

    public static void GoogleLogout() {
		GLAgent.CallStatic("GoogleLogout");
    }

	public static void GoogleSilently() {
		GLAgent.CallStatic("GoogleSilently");
    }

	public static bool GoogleIsExpired() {
		return GLAgent.CallStatic<bool>("GoogleIsExpired");
	}

    public static void GoogleDisconnect() {
		GLAgent.CallStatic("GoogleDisconnect");
   }
}
