/*
 * Opens a web page over the game. showWeb blocks the escape key and asks the game server to pause
 * the heartbeat, and closeWebView, passed as the close callback, undoes both and hides the wait
 * window.
 */
using UnityEngine;
using FishStructs;

public class WebClientMgr : SingletonMonoBehavior<WebClientMgr>
{
    public static void show(string strUrl)
    {
        // Adds the component to GameManager's object the first time it is needed.
        if (instance == null)
        {
            GameManager.instance.gameObject.AddComponent<WebClientMgr>();
        }
        instance.showWeb(strUrl);
    }

    public void closeWebView(string strMsg)
    {
        DebugProcess.addLog("closeWebView:" + strMsg);
        WaitWindow.instance.hide();
        MainApp.Instance.enableEscape = true;

        protoResumeHeartbeatRequest req = new protoResumeHeartbeatRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void showWeb(string strUrl)
    {
        // Null or empty URLs are ignored.
        if (string.IsNullOrEmpty(strUrl))
            return;

        MainApp.Instance.enableEscape = false;

        protoPauseHeartbeatRequest req = new protoPauseHeartbeatRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        AppCenter.show(strUrl, 0, closeWebView);
    }
}
