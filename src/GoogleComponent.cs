/*
 * MonoBehaviour that survives scene loads and passes one login result string to the callback
 * stored by setLoginCallback.
 */
using UnityEngine;
using GoogleSignIn.Unity;

public class GoogleComponent : MonoBehaviour {

	private GLoginCallback loginCallback;

	public void Awake() {
		Debug.Log("--login--Awake-") ;
		DontDestroyOnLoad (this);
	}

	public void setLoginCallback(GLoginCallback callback = null) {
		Debug.Log("--login--setLoginCallback") ;
		loginCallback = callback;
	}

	public void onLoginEvt(string param){
		if (loginCallback != null) {
			loginCallback(param);
			// The callback is cleared after it runs, so it fires at most once and later events are
			// dropped until a new one is set.
			loginCallback = null;
		}
	}
}
