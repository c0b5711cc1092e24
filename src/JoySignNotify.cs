/*
 * Shows the "Comeon" child as a short-lived prompt. ShowNotify(true) activates it and starts a
 * coroutine that hides it after showTime, which is 3 seconds. Leaving a game, logging in or
 * starting a game hides it at once. The handlers are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class JoySignNotify : MonoBehaviour
{
    public static JoySignNotify instance; 

    GameObject notifyUI;
    float showTime = 3.0f;

    void Awake()
    {
        instance = this;

        notifyUI = transform.Find("Comeon").gameObject;
    }

	// Use this for initialization
    void Start()
    {
        Singleton<SceneManager>.instance.OnLeaveGame += new SceneManager.LeaveGameDelegate(onLeaveGame);

        EventSystem.register((int)Global.GameEvent.LOGIN,onLogin);

        Singleton<SceneManager>.instance.OnStartGame += new SceneManager.StartGameDelegate(onGameStart);
    }

    void OnDestroy()
    {
        // Removal passes new delegates to the same methods, and these match the ones added in
        // Start.
        Singleton<SceneManager>.instance.OnLeaveGame -= new SceneManager.LeaveGameDelegate(onLeaveGame);

        EventSystem.unregEvent((int)Global.GameEvent.LOGIN, onLogin);

        Singleton<SceneManager>.instance.OnStartGame -= new SceneManager.StartGameDelegate(onGameStart);
    }

    public void ShowNotify(bool bShow)
    {
        notifyUI.SetActive(bShow);
        if (bShow)
        {
            // Started by name so that StopCoroutine("closeWin") can cancel it when the prompt is
            // hidden early.
            StartCoroutine("closeWin");
        }
        else
        {
            StopCoroutine("closeWin");
        }
    }

    IEnumerator closeWin()
    {
        yield return new WaitForSeconds(showTime);
        ShowNotify(false);
    }

    void onLeaveGame()
    {
        ShowNotify(false);
    }

    void onLogin(int id, object parm)
    {
        ShowNotify(false);
    }

    void onGameStart(int type)
    {
        ShowNotify(false);
    }
}
