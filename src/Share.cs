/*
 * Runs the share panel. The open and close buttons slide it vertically with DOTween, and each
 * channel button opens a share page for the player and reports the share to ShareManage. Channel
 * buttons are shown or hidden by feature flags each time the object is enabled, and the content
 * label is filled with the configured app name.
 */
using UnityEngine;
using DG.Tweening;
public class Share : MonoBehaviour {
    public static Share instance;
    public GameObject sharePanel;
    public GameObject btnOpen;
    public GameObject btnClose;
    private GameObject shareQQ;
    private GameObject shareQQZone;
    private GameObject shareWebChat;
    private GameObject shareWebFriend;
    private GameObject shareWeiBo;
    public float moveTime = 1.0f;
    private Transform _transfrom;
    private UILabel _contentLabel;
    private System.Text.StringBuilder shareUrl;
    public string share_channel;
    /// <summary>
    /// Replaced in Awake by the SHARE_NOTE config value, which falls back to a different text key.
    /// </summary>
    private string note = LanguageMgr.getValue(150050);
    void Awake()
    {
        instance = this;
        _transfrom = transform;
        UIEventListener.Get(btnOpen).onClick = delegate {
            showSharePanel(true);
        };
        UIEventListener.Get(btnClose).onClick = delegate {
            showSharePanel(false);
        };
        shareQQ = _transfrom.Find("ContentSprite/QQSprite").gameObject;
        shareQQZone = _transfrom.Find("ContentSprite/QQZoneSprite").gameObject;
        shareWebChat = _transfrom.Find("ContentSprite/WebChatSprite").gameObject;
        shareWebFriend = _transfrom.Find("ContentSprite/WebFriendSprite").gameObject;
        shareWeiBo = _transfrom.Find("ContentSprite/WeiBoSprite").gameObject;
        _contentLabel = transform.Find("container/Container/ContentLabel").GetComponent<UILabel>();

        note = CConfigManage.getString("SHARE_NOTE", LanguageMgr.getValue(150051));

        UIEventListener.Get(shareQQ).onClick = delegate
        {
            Qq();
        };
        UIEventListener.Get(shareQQZone).onClick = delegate
        {
            QqZone();
        };
        UIEventListener.Get(shareWebChat).onClick = delegate
        {
            WebChat();
        };
        UIEventListener.Get(shareWebFriend).onClick = delegate
        {
            WebFriend();
        };
        UIEventListener.Get(shareWeiBo).onClick = delegate
        {
            WeiBo();
        };
    }

    void OnDisable() {
        // A zero duration snaps the panel to -620 when the object is disabled, near the closed
        // position of -640.
        sharePanel.transform.DOLocalMoveY(-620, 0.0f);
    }

    void showSharePanel(bool isShow) {
        if (isShow)
        {
            // Shown at local y -375 and hidden at -640, each move taking moveTime seconds.
            sharePanel.transform.DOLocalMoveY(-375, moveTime);
        }
        else
        {
            sharePanel.transform.DOLocalMoveY(-640, moveTime);
        }
    }

    void Qq()
    {
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(150052), 0);
        // Any exception from noticeUin is swallowed, and finally hides the waiting message whether
        // or not the call succeeded. The other four channel handlers follow the same pattern.
        try
        {
            noticeUin("qq");
        }
        catch (System.Exception)
        {
        }
        finally {
            NotifyWindow.instance.hideMessage();
        }
    }

    void QqZone()
    {
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(150052), 0);
        try
        {
            noticeUin("qqZone");
        }
        catch (System.Exception)
        {
        }
        finally {
            NotifyWindow.instance.hideMessage();
        }
    }

    void WebChat()
    {
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(150052), 0);
        try
        {
            noticeUin("webChat");
        }
        catch (System.Exception)
        {
        }
        finally {
            NotifyWindow.instance.hideMessage();
        }
    }

    void WebFriend()
    {
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(150052), 0);
        try
        {
            noticeUin("webChatFriend");
        }
        catch (System.Exception)
        {
        }
        finally {
            NotifyWindow.instance.hideMessage();
        }
    }

    void WeiBo()
    {      
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(150052), 0);
        try
        {
            noticeUin("weibo");
        }
        catch (System.Exception)
        {
        }
        finally {
            NotifyWindow.instance.hideMessage();
        }
    }

    void noticeUin(string shareChannel) {
        // The configured pattern receives the player's uin, cast to int, as {0} and the channel
        // name as {1}.
        string url = string.Format(CConfigManage.getString("SHAER_REQMINIAPK", "http://share.example:18080/share/?uin={0}&shareChannel={1}"),(int)Global.userInfo.uin,shareChannel);
        NGUITools.OpenURL(url);
        // setUrl must run before reqShare, because reqShare is passed the share_channel field that
        // setUrl assigns.
        setUrl(shareChannel);

        ShareManage.instance.reqShare(share_channel);
    }

    void setUrl(string shareChannel) {
        share_channel = shareChannel;
        // Builds a package link for this player and channel, wraps it in the upload URL pattern,
        // and keeps the result in shareUrl.
        string apkUrl = string.Format(CConfigManage.getString("SHAER_MINIAPKURL","http://downloads.example/pkgs/share/game_mini_{0}_{1}.apk"),(int)Global.userInfo.uin,shareChannel);
        shareUrl = new System.Text.StringBuilder();
        shareUrl.AppendFormat(CConfigManage.getString("SHAER_SHAREURL","http://share.example:18080/upload.php?url={0}"), apkUrl);
    }

    string getIconUrl() {
        return CConfigManage.getString("APP_ICON", "http://downloads.example/res/item/icon.jpg");
    }

    void OnEnable() {
        // Flags are re-read on every enable, so a flag change takes effect the next time the panel
        // is shown.
        shareQQ.SetActive(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SHARE_QQ));
        shareQQZone.SetActive(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SHARE_QQZONE));
        shareWeiBo.SetActive(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SHARE_SINA));
        shareWebChat.SetActive(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SHARE_WECHAT));
        shareWebFriend.SetActive(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SHARE_FRIEND));
        _contentLabel.text = string.Format(LanguageMgr.getValue(121007), CConfigManage.getString("APPNAME", LanguageMgr.getValue(150053)));
    }
}
