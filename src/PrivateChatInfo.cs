/*
 * Runs the private chat panel. Start builds a pool of maxTextCount labels under grid, and
 * reflashChatText redraws it from ChatManager.allChatInfo, newest first. The view is unfiltered
 * when the chosen name equals the localized text 130133; otherwise it keeps only entries with that
 * name. A popup built from ChatManager.contactPlayerList lets the user pick a contact, which
 * updates the name label and ChatManager.currentContactName and redraws. ChatManager events
 * subscribed in Start trigger later refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrivateChatInfo : MonoBehaviour
{
    public static PrivateChatInfo instance;

    public GameObject grid;
    public GameObject friendListGrid;
    public GameObject friendPrefab;
    public GameObject label;

    public GameObject buttonWin;
    public GameObject friendListWin;

    private GameObject _btnSend;
    private UIInput _input;
    private GameObject _btnChooseUser;
    private UILabel _userNameLabel;
    private GameObject selectedLabel;
    private bool _isFriendListEnabled;
    /// <summary>
    /// _initTextList fills this with exactly maxTextCount labels. reflashChatText indexes it by
    /// slot, so the pool must exist before any redraw.
    /// </summary>
    private List<UILabel> _labelList = new List<UILabel>();
    /// <summary>
    /// addText keeps this list at most maxTextCount long by dropping the oldest entry first; e.g.
    /// with 50 stored, a new entry evicts index 0. The view reads ChatManager.allChatInfo, not this
    /// list.
    /// </summary>
    private List<ChatInfo> _chatInfoList = new List<ChatInfo>();
    private List<FriendData> _friendList = new List<FriendData>();

    public int maxTextCount = 50;
    private int count;


    void Awake()
    {
        instance = this;

        _btnSend = transform.Find("BtnSend").gameObject;
        _input = transform.Find("Input").GetComponent<UIInput>();
        _userNameLabel = transform.Find("UserNameLabel").GetComponent<UILabel>();
        _btnChooseUser = transform.Find("BtnChooseUser").gameObject;
        // This text doubles as the show-all key compared in reflashChatText, so the panel starts
        // unfiltered.
        _userNameLabel.text = LanguageMgr.getValue(130133);

        UIEventListener.Get(_btnSend).onClick = (go) => _clkSend();
        UIEventListener.Get(_btnChooseUser).onClick = (go) => _clkChooseChatFriend();
    }

    void Start()
    {
        _initTextList();

        setCurChatText(LanguageMgr.getValue(130133));

        Singleton<ChatManager>.instance.OnContactListChanged += new ChatManager.OnRefreshContactList(refreshFriendListWin);
        Singleton<ChatManager>.instance.OnChatChanged += new ChatManager.OnPrivateChatChanged(setCurChatText);

    }


    private void _initTextList()
    {
        for (int i = 0; i < maxTextCount; i++)
        {
            // Each label is cloned from the prefab, moved under grid, named by its pool index and
            // kept hidden until a redraw fills it.
            GameObject obj = NGUITools.AddChild(gameObject, label);
            obj.transform.parent = grid.transform;
            obj.transform.position = Vector3.zero;
            obj.name = i.ToString();
            UILabel lbl = obj.GetComponent<UILabel>();
            lbl.text = string.Empty;
            _labelList.Add(lbl);
            obj.SetActive(false);
        }

        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void addText(ChatInfo chat)
    {
        if (_chatInfoList.Count == maxTextCount)
        {
            _chatInfoList.RemoveAt(0);
        }

        _chatInfoList.Add(chat);
    }

    public void addSelfText()
    {
        ChatInfo selfInfo;
        // The line is built from localized pieces around the contact name, with a newline between
        // header and body, and "[-]" closes the colour tag. Storing the contact name as the entry
        // name makes the line appear in that contact's filtered view.
        string info = LanguageMgr.getValue(130134) + _userNameLabel.text + LanguageMgr.getValue(130135) + '\n';
        string str = info + LanguageMgr.getValue(130136) + _input.value + "[-]";

        selfInfo.name = _userNameLabel.text;
        selfInfo.text = str;
        selfInfo.textType = 1;
        _chatInfoList.Add(selfInfo);

        Singleton<ChatManager>.instance.allChatInfo.Add(selfInfo);
        
        _input.value = string.Empty;

        reflashChatText(_userNameLabel.text);
    }

    private void _clkSend()
    {
        // Empty input shows notice 130073 and sends nothing. A send passes the user's nick, the
        // selected contact and the text, but does not clear the input; addSelfText does that.
        if (string.IsNullOrEmpty(_input.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130073), 1, null, false);
            return;
        }

        Singleton<ChatManager>.instance.reqSendMsgRequest(Global.userInfo.nick, _userNameLabel.text, _input.value);
    }

    private void _clkChooseChatFriend()
    {
        // Each click flips the popup, and opening it rebuilds the rows from the current contacts.
        _isFriendListEnabled = !_isFriendListEnabled;

        if (!_isFriendListEnabled)
        {
            friendListWin.SetActive(false);
        }
        else
        {
            friendListWin.SetActive(true);
            refreshFriendListWin();
        }
    }

    private void _clkFriend(FriendData friendData)
    {
        // Picking a row closes the popup and resets the toggle flag so the next click reopens it.
        // It also records the contact in ChatManager, clears that row's reminder badge and redraws
        // the filtered history.
        _userNameLabel.text = friendData.nickName;
        friendListWin.SetActive(false);
        _isFriendListEnabled = false;

        Singleton<ChatManager>.instance.currentContactName = friendData.nickName;

        hideMsgRemind(friendData.nickName);
        setCurChatText(friendData.nickName);
    }

    public void setCurChatText(string name)
    {
        reflashChatText(name);
    }

    public void reflashChatText(string name)
    {
        List<ChatInfo> chatList = Singleton<ChatManager>.instance.allChatInfo;
        int index = 0;
        int chatListCount = chatList.Count;

        // Show-all mode is chosen by matching the default label text, not by an empty name.
        if (name == LanguageMgr.getValue(130133))
        {
            // The label pool has maxTextCount slots, so only the newest maxTextCount entries are
            // shown.
            for (int i = 0; i < chatListCount && index < maxTextCount; i++)
            {
                _labelList[index].gameObject.SetActive(true);
                _labelList[index].text = chatList[chatList.Count - 1 - i].text;
                index ++;
            }
        }
        else
        {
            // Filtered mode still walks back from the newest entry, but index advances only on a
            // match. E.g. with 120 entries of which 60 name the contact, the newest 50 matches
            // fill slots 0 to 49.
            for (int i = 0; i < chatListCount && index < maxTextCount; i++)
            {
                if (chatList[chatList.Count - 1 - i].name == name)
                {
                    _labelList[index].gameObject.SetActive(true);
                    _labelList[index].text = chatList[chatList.Count - 1 - i].text;
                    index++;
                }
            }
        }
       

        // Slots past the last filled one are blanked and hidden, so lines from a previous contact
        // or a longer history do not linger.
        for (int j = index; j < maxTextCount; j++)
        {
            _labelList[j].text = string.Empty;
            _labelList[j].gameObject.SetActive(false);
        }

        grid.GetComponent<UIGrid>().Reposition();
    }

    public void refreshFriendListWin()
    {
        foreach (Transform child in friendListGrid.transform)
        {
            Destroy(child.gameObject);
        }

        List<FriendData> friendData = Singleton<ChatManager>.instance.contactPlayerList;

        int num = friendData.Count;
        for (int i = 0; i < num; i++)
        {
            GameObject friend = NGUITools.AddChild(gameObject, friendPrefab);
            friend.transform.parent = friendListGrid.transform;
            friend.transform.position = Vector3.zero;
            // Rows are named by nickname so showMsgRemind and hideMsgRemind can find them by name.
            // Those loops act on every row with a matching name.
            friend.name = friendData[i].nickName;

            friend.transform.Find("NickName").GetComponent<UILabel>().text = friendData[i].nickName;

            string level = string.Empty;
            // Friend and Stranger get localized tags; Unknown and any other value leave the tag
            // empty.
            if (friendData[i].relationship == RelationshipType.Friend)
            {
                level = LanguageMgr.getValue(130138);
            }
            else if (friendData[i].relationship == RelationshipType.Stranger)
            {
                level = LanguageMgr.getValue(130139);
            }
            else if (friendData[i].relationship == RelationshipType.Unknown)
            {
                level = string.Empty;
            }
            
            
            friend.transform.Find(LanguageMgr.getValue(130140)).GetComponent<UILabel>().text = level;
            if (friendData[i].icon == string.Empty)
            {
                friend.transform.Find(LanguageMgr.getValue(130141)).GetComponent<UISprite>().spriteName = "系统头像";
            }
            else
            {
                friend.transform.Find(LanguageMgr.getValue(130141)).GetComponent<UISprite>().spriteName = friendData[i].icon;
            }

            // Copying the entry into a loop-local variable gives each click handler its own
            // FriendData, instead of reading friendData[i] with whatever i holds later.
            FriendData tmp = friendData[i];
            UIEventListener.Get(friend).onClick = (go) => _clkFriend(tmp);
        }

        friendListGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private bool contains(string name)
    {
        int num = _friendList.Count;
        for (int i = 0; i < num; i++)
        {
            if (_friendList[i].nickName == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Turns on the MsgRemind badge of every row named name; with no such row nothing changes.
    /// </summary>
    public void showMsgRemind(string name)
    {
        int num = friendListGrid.transform.childCount;
        for (int i = 0; i < num; i++)
        {
            if (friendListGrid.transform.GetChild(i).gameObject.name == name)
            {
                friendListGrid.transform.GetChild(i).Find("MsgRemind").gameObject.SetActive(true);
            }
        }
    }

    private void hideMsgRemind(string name)
    {
        int num = friendListGrid.transform.childCount;
        for (int i = 0; i < num; i++)
        {
            if (friendListGrid.transform.GetChild(i).gameObject.name == name)
            {
                friendListGrid.transform.GetChild(i).Find("MsgRemind").gameObject.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Changes only the name label; neither the message list nor ChatManager.currentContactName is
	/// updated here.
	/// </summary>
	public void setCurrentChat(string name)
	{	
		_userNameLabel.text = name;
	}
}
