/*
 * Drives one row of the friend list. updateUI shows a friend's icon, name and whether gold was
 * already given today. The row's buttons send gold, open a private chat, or delete the friend
 * after confirmation. Every handler acts on the FriendInfo last passed to updateUI, so updateUI
 * must run before any click.
 */
using UnityEngine;
using System.Collections;
using FishStructs;

public class Friend : MonoBehaviour 
{
    private UISprite _iconSprite;
    private UILabel _nameLabel;
    private UILabel _goldLabel;
    private UIButton _btnGive;
    private UIButton _btnChat;
    private UIButton _btnDelete;

    private UILabel _givenGoldLabel;
    private UILabel _giveBtnLabel;

    private int userID;
    private FriendInfo friendInfo;

	void Awake () 
    {
        _iconSprite = transform.Find("Icon").GetComponent<UISprite>();
        _nameLabel = transform.Find("NameLabel").GetComponent<UILabel>();
        _btnChat = transform.Find("BtnChat").GetComponent<UIButton>();
        _btnGive = transform.Find("BtnGive").GetComponent<UIButton>();
        _btnDelete = transform.Find("BtnDelete").GetComponent<UIButton>();
        _giveBtnLabel = transform.Find("BtnGive/Label").GetComponent<UILabel>();

        _givenGoldLabel = transform.Find("GivenGoldLabel").GetComponent<UILabel>();
        // The "gold given" label stays hidden except for the second after a give.
        _givenGoldLabel.enabled = false;

        // Bound by method name, so these strings must match the handler names below.
        EventDelegate _epGive = new EventDelegate(this, "_give");
        EventDelegate _epChat = new EventDelegate(this, "_chat");
        EventDelegate _epDelete = new EventDelegate(this, "_delete");

        _btnGive.onClick.Add(_epGive);
        _btnChat.onClick.Add(_epChat);
        _btnDelete.onClick.Add(_epDelete);
	}

    public void updateUI(FriendInfo friendInfo)
    {
        this.friendInfo = friendInfo;
        if (friendInfo.f_icon == string.Empty)
        { friendInfo.f_icon = "系统头像"; }
        _iconSprite.spriteName = friendInfo.f_icon;
        _nameLabel.text = friendInfo.f_name;

        // A friend already given gold today gets a greyed, disabled button. The label ends with
        // "[-]", NGUI's tag closing a colour set inside the text.
        if (friendInfo.today_gift == (int)FriendManager.GiveStatus.HAVE_GIVEN)
        {
            _btnGive.isEnabled = false;
            _btnGive.gameObject.GetComponent<UISprite>().color=new Color(0.5f,0.5f,0.5f);
            _giveBtnLabel.text = LanguageMgr.getValue(130155) + LanguageMgr.getValue(130156) + "[-]";
        }
        else
        {
            _btnGive.gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1);
            _btnGive.isEnabled = true;
            _giveBtnLabel.text = LanguageMgr.getValue(130157);
        }
    }

    void _give()
    {
        Singleton<FriendManager>.instance.reqSendGold(friendInfo.f_uin);
        friendInfo.today_gift = (int)FriendManager.GiveStatus.HAVE_GIVEN;

        // The row and its friend's entry update at once without waiting for the server reply; the
        // gold label hides again after one second.
        _givenGoldLabel.enabled = true;
        _btnGive.isEnabled = false;
        _giveBtnLabel.text = LanguageMgr.getValue(130155) + LanguageMgr.getValue(130156) + "[-]";
        // Started by name, so the string must match _hideNumLabel.
        StartCoroutine("_hideNumLabel");
    }

    void _chat()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Chat);
        // makePrivateChat runs 0.2 s after the window switch, through Invoke by method name.
        Invoke("showPrivateChat", 0.2f);
    }
    void showPrivateChat()
    {
        WorldChatInfo.instance.makePrivateChat(friendInfo.f_name); 
    }
    void _delete()
    {
        // Deletion is requested only when the player accepts the prompt, through _comfirmDelete.
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130158), 2, _comfirmDelete, false);
    }
    void _comfirmDelete()
    {
        Singleton<FriendManager>.instance.reqDelFriend(friendInfo.f_uin);
    }

    private IEnumerator _hideNumLabel()
    {
        yield return new WaitForSeconds(1);
        _givenGoldLabel.enabled = false;
    }
}
