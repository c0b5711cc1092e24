/*
 * Opens the gift shop page: init registers the GIFTSHOP_URL handler, open shows a wait window and
 * sends a login request with the user's uin to the game server, and the reserve field of the reply
 * is shown as a web page unless the player is inside a fishing scene.
 */
using UnityEngine;

public class WebExchangeMgr : Singleton<WebExchangeMgr>
{
    protected override void init()
    {
        MessageManager.register((int)MSG.GIFTSHOP_URL, onRecvUrl);
    }

    public void open()
    {
        WaitWindow.instance.showWaitWindow(20);
        FishStructs.GiftShopLoginRequest req = new FishStructs.GiftShopLoginRequest();
        req.uin = Global.userInfo.uin;

        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }


    void onRecvUrl(int id, byte[] buff)
    {
        FishStructs.GiftShopLoginResponse rsp = new FishStructs.GiftShopLoginResponse(buff);
        if (rsp == null)
            return;

        //捕鱼过程中不打开商城
        if (Singleton<SceneManager>.instance.isInScene())
        {
            return;
        }

        DebugProcess.addLog("recv webUrl :" + rsp.reserve);

        WebClientMgr.show(rsp.reserve);
    }
}
