/*
 * Reports sharing events to the game server and replays a pending accepted-share report kept in
 * PlayerPrefs. Start publishes the component as the static instance and registers both response
 * handlers, so instance is null until a ShareManage has started. sendShareUser reads the stored
 * sharer uin and channel and sends them through reqAcceptShare. The accept response deletes the
 * stored keys.
 */
using UnityEngine;
using FishStructs;

public class ShareManage : MonoBehaviour
{
    public ShareManage()
    {

    }

    /*
    *单件
     * */
    private static ShareManage s_instance = null;
    void Start()
    {
        s_instance = this;
        MessageManager.register(110090, this._recShare);
        MessageManager.register(110091, this._recAcceptShare);
    }

    //上报，把之前可能没上报成功的上报上去
    public void sendShareUser()
    {
        int uin = 0;
        string channel = null;

        if (PlayerPrefs.HasKey("shareuin") && PlayerPrefs.HasKey("shareChannel"))
        {
            uin = PlayerPrefs.GetInt("shareuin");
            channel = PlayerPrefs.GetString("shareChannel");

            DebugProcess.addLog(LanguageMgr.getValue(130291)+uin);
            DebugProcess.addLog(LanguageMgr.getValue(130292) + channel);

            // Only a positive uin with a channel is sent, and never on a simulator; otherwise the
            // keys stay stored for a later call.
            if ( uin > 0 && channel != null && !Global.isSimulator )
                this.reqAcceptShare((uint)uin, channel);//此处只是记录一下。
        }
    }

    public static ShareManage instance
    {
        get { return s_instance; }
    }

    #region 收发协议

    void _recShare(int id, byte[] buff)
    {
        UserShareRespone respone = new UserShareRespone(buff);

    }

    void _recAcceptShare(int id, byte[] buff)
    {
        UserAcceptShareRespone respone = new UserAcceptShareRespone(buff);

        //删除，让一次重登中，只报一次。

        PlayerPrefs.DeleteKey("shareuin");
        PlayerPrefs.DeleteKey("shareChannel");
    }

    public void reqShare(string share_channel)
    {
        //上报
        UserShareRequest request = new UserShareRequest();
        request.uin = Global.userInfo.uin;
        request.channel = share_channel;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);


    }

    public void reqAcceptShare(uint shareUin, string shareChannel)
    {
        //上报
        UserAcceptShareRequest request = new UserAcceptShareRequest();
        request.uin = Global.userInfo.uin;
        request.share_uin = shareUin;
        request.channel = shareChannel;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }


    #endregion//收发协议

}
