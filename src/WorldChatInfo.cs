/*
 * Runs the world chat panel. updateUI redraws a pool of maxTextCount labels from
 * ChatManager.allWorldChatInfo, newest first, right-aligned for textType 2 and left-aligned
 * otherwise. Sending is blocked on empty input or while isCooldown is false, and sendMessage then
 * spends a free chat or a trumpet locally. Clicking a line opens buttonWin with friend, blacklist
 * and private chat actions, and Update hides it after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldChatInfo : MonoBehaviour
{
    public static WorldChatInfo instance;

    public GameObject grid;
    public GameObject label;

    public GameObject buttonWin;
    public GameObject btnMakeFriend;
    public GameObject btnChat;
    public GameObject btnAddToBlacklist;
    public UIToggle privateToggle;

    private GameObject _btnSend;
    private UILabel _freeNumLabel;
    public UILabel trumpetLabel;
    private UIInput _input;
    private List<UILabel> labelList = new List<UILabel> ();
    /// <summary>
    /// addText keeps this local copy at most maxTextCount long; updateUI draws from
    /// ChatManager.allWorldChatInfo instead.
    /// </summary>
    private List<ChatInfo> chatInfoList = new List<ChatInfo>();
    private GameObject selectedLabel;
    private string targetName;
    /// <summary>
    /// Seconds since buttonWin opened; Update compares it with _showTime while _bShow is set.
    /// </summary>
    private float _timer;
    private float _showTime = 1.5f;
    private bool _bShow;
    /// <summary>
    /// True while sending is allowed. Each send clears it, and startCooldown or OnDisable sets it
    /// back.
    /// </summary>
    private bool isCooldown = true;

    public int maxTextCount = 50;
    
    void Awake()
    {

        instance = this;

        _btnSend = transform.Find("BtnSend").gameObject;
        _input = transform.Find("Input").GetComponent<UIInput>();
        _freeNumLabel = transform.Find("FreeNum").GetComponent<UILabel>();

        UIEventListener.Get(_btnSend).onClick = (go) => _clkSend();
        UIEventListener.Get(btnMakeFriend).onClick = (go) => _clkMakeFriend();
        UIEventListener.Get(btnAddToBlacklist).onClick = (go) => _clkAddToBlacklist();
        UIEventListener.Get(btnChat).onClick = (go) => _clkChat();
    }

    void Start()
    {
        _initList();
        Singleton<ChatManager>.instance.AddChatText += new ChatManager.OnChatTextChanged(addText);
        Singleton<HallManager>.instance.onUserInfoChanged += setFreeCountShow;
    }

	void Update()
	{
		// Once the timer reaches _showTime the window is hidden, which also resets _timer and
		// _bShow so the check stops.
		if (_bShow && _timer < _showTime)
		{
			_timer += Time.deltaTime;
			if (_timer >= _showTime)
			{
				_hideButtonWin();
			}
		}
	}

    void OnEnable()
    {
        // Asks the server for the free chat count and redraws from the shared list. The count
        // label is refreshed separately by setFreeCountShow.
        Singleton<ChatManager>.instance.reqGetFreeChatCountRequest();
        updateUI();
    }
    void OnDisable()
    {
        // Leaving the panel re-allows sending, so the next visit starts with sending enabled.
        isCooldown = true;
    }

    void OnDestroy()
    {
        // A fresh delegate removes the earlier one because delegates compare equal by target and
        // method.
        Singleton<ChatManager>.instance.AddChatText -= new ChatManager.OnChatTextChanged(addText);
        Singleton<HallManager>.instance.onUserInfoChanged -= setFreeCountShow;
    }
    private void _initList()
    {
        // OnEnable runs before Start, and its updateUI may already have built the pool, so Start's
        // call must not build a second set.
        if (labelList.Count > 0)
        {
            return;
        }

        for (int i = 0; i < maxTextCount; i++)
        {
            GameObject go = NGUITools.AddChild(gameObject, label);
            go.transform.parent = grid.transform;
            go.transform.position = Vector3.zero;
            go.name = i.ToString();
            UILabel lbl = go.GetComponent<UILabel>();
            lbl.text = string.Empty;
            labelList.Add(lbl);
            go.SetActive(false);
            // go is declared inside the loop, so each handler captures its own label. Its name
            // holds the slot index that _clkLabel parses back.
            UIEventListener.Get(go).onClick = (g) => _clkLabel(go);
        }
        
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void addText(string name, string text, int type)
    {
        if (chatInfoList.Count == maxTextCount)
        {
            chatInfoList.RemoveAt(0);
        }

        ChatInfo infoData;
        // The stored name is the bare sender so _clkLabel can target that player, while the text
        // adds localized separators and closes the colour tag.
        string senderName = name + LanguageMgr.getValue(130143);
        string str = senderName + LanguageMgr.getValue(130136) + text + "[-]";

        infoData.name = name;
        infoData.text = str;
        infoData.textType = type;
        chatInfoList.Add(infoData);
        updateUI();
    }

    private void _clkSend()
    {
        if (string.IsNullOrEmpty(_input.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130144), 1, null, false);
            return;
        }

        if (!isCooldown)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130145), 1, null, false);
            return;
        }
        isCooldown = false;
        Singleton<ChatManager>.instance.reqSendPublicMsgRequest(_input.value);
        StartCoroutine(LanguageMgr.getValue(130146));
    }

    public void sendMessage()
    {
        setFreeCount();
        _input.value = string.Empty;
    }

    /// <summary>
    /// Spends one send. E.g. a free count of 2 drops to 1 and the label shows 1; a count of 1 drops
    /// to 0 and the trumpet count replaces the free label; at 0 a trumpet is taken unless none are
    /// left.
    /// </summary>
    private void setFreeCount()
    {
        if (Singleton<ChatManager>.instance.freeChatCount > 0)
        {
            Singleton<ChatManager>.instance.freeChatCount--;
            if (Singleton<ChatManager>.instance.freeChatCount > 0)
            {
                if (!_freeNumLabel.gameObject.activeInHierarchy)
                {
                    _freeNumLabel.gameObject.SetActive(true);
                }
                _freeNumLabel.text = LanguageMgr.getValue(130147) + Singleton<ChatManager>.instance.freeChatCount + ")";
            }
            else
            {
                _freeNumLabel.gameObject.SetActive(false);
                trumpetLabel.gameObject.SetActive(true);
                trumpetLabel.text = "(" + Global.userInfo.trumpet + ")";
            }
        }
        else
        {
            _freeNumLabel.gameObject.SetActive(false);
            trumpetLabel.gameObject.SetActive(true);

            if (Global.userInfo.trumpet > 0)
            {
                Global.userInfo.trumpet --;
            }

            trumpetLabel.text = "(" + Global.userInfo.trumpet + ")";
        }
    }

    public void setFreeCountShow()
    {
        if (Singleton<ChatManager>.instance.freeChatCount > 0)
        {
            _freeNumLabel.gameObject.SetActive(true);
           
            _freeNumLabel.text = LanguageMgr.getValue(130147) + Singleton<ChatManager>.instance.freeChatCount + ")";
        }
        else
        {
            _freeNumLabel.gameObject.SetActive(false);
            trumpetLabel.gameObject.SetActive(true);
            trumpetLabel.text = "(" + Global.userInfo.trumpet + ")";
        }
    }
    
    public void updateUI()
    {
        if (labelList.Count == 0)
        {
            _initList();
        }

        int j = 0;

        List<ChatInfo> chatList = Singleton<ChatManager>.instance.allWorldChatInfo;

        int count = chatList.Count;
        // Slot i shows the i-th newest entry, e.g. slot 0 shows the last element of the list.
        for (int i = 0; i < count; i++)
        {
            labelList[i].gameObject.SetActive(true);
            if (chatList[chatList.Count - 1 - i].textType == 2)//自己发的
            {
                labelList[i].pivot = UIWidget.Pivot.Right;
                labelList[i].gameObject.GetComponent<BoxCollider>().center = new Vector3(-433, 0, 0);
            }
            else
            {
                labelList[i].pivot = UIWidget.Pivot.Left;
                labelList[i].gameObject.GetComponent<BoxCollider>().center = new Vector3(433, 0, 0);
            }
            j++;
            labelList[i].text = chatList[chatList.Count - 1 - i].text;
        }
        for (int i = j; i < maxTextCount; i++)
        {
            labelList[i].gameObject.SetActive(false);
        }

        grid.GetComponent<UIGrid>().Reposition();
    }

    private void _clkLabel(GameObject obj)
    {
        // The slot index from the label name is mapped back to the list: with 10 entries, slot 2
        // selects element 7.
        int index = int.Parse(obj.name);
        List<ChatInfo> chatList = Singleton<ChatManager>.instance.allWorldChatInfo;
        targetName = chatList[chatList.Count - index - 1].name;
        selectedLabel = labelList[index].gameObject;

        // Clicks on blank slots, with no buttonWin, or on lines sent under the user's own nick do
        // nothing.
        if (labelList[index].text == string.Empty || buttonWin == null || targetName == Global.userInfo.nick)
        {
            return;
        }

		_timer = 0f;
        _bShow = true;
        buttonWin.SetActive(true);
        Vector3 pos = new Vector3(0, selectedLabel.transform.position.y, 0);
        buttonWin.transform.position = pos;
    }

    private void _hideButtonWin()
    {
		_timer = 0f;
		_bShow = false;
        buttonWin.SetActive(false);
    }

    private void _clkMakeFriend()
    {
        // Both friend actions target the last clicked sender; blacklisting uses the same request
        // with 2 instead of 1.
        Singleton<FriendManager>.instance.reqAddFriend(targetName, 1);
    }

    private void _clkAddToBlacklist()
    {
        Singleton<FriendManager>.instance.reqAddFriend(targetName, 2);
    }


    private void _clkChat()
    {
        // Adds the sender to the contact list and switches the private chat toggle on before
        // hiding the window. makePrivateChat does the same for a given name without hiding.
        Singleton<ChatManager>.instance.addToContactList(targetName);
        privateToggle.value = true;
        _hideButtonWin();
    }

	public void makePrivateChat(string name)
	{
		Singleton<ChatManager>.instance.addToContactList(name);
		privateToggle.value = true;
	}

    IEnumerator startCooldown()
    {
        yield return new WaitForSeconds(3f);
        isCooldown = true;
    }
}
