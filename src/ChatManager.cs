/*
 * Handles private and world chat. init wires five server replies and the friend list's change
 * event. setContactList rebuilds contactPlayerList with an all-contacts entry at index 0, followed
 * by every friend whose type is not 2, and strangers are inserted at index 1. Private messages go
 * to allChatInfo and raise OnChatChanged; world messages go to allWorldChatInfo, capped at 50, and
 * raise AddChatText. Requests go out through NetManager, and their replies update PrivateChatInfo
 * or WorldChatInfo.
 */
using System.Collections.Generic;
using FishStructs;
using UnityEngine;

public class ChatManager : Singleton<ChatManager>
{
    #region CallBack
    public delegate void OnChatTextChanged(string name, string text, int type);
    public event OnChatTextChanged AddChatText;

    public delegate void OnRefreshContactList();
    public event OnRefreshContactList OnContactListChanged;

    public delegate void OnPrivateChatChanged(string name);
    public event OnPrivateChatChanged OnChatChanged;

    public delegate void OnShowMsgPromtEvent(MsgPromtType type, bool bShow);
    public event OnShowMsgPromtEvent OnShowMsgPromt;
    #endregion

    public List<FriendData> contactPlayerList = new List<FriendData>();               //好友列表
    public List<ChatInfo> allChatInfo = new List<ChatInfo>();                   //聊天记录
    public List<ChatInfo> allWorldChatInfo = new List<ChatInfo>();              //世界聊天记录
    /// <summary>
    /// Set only by setContactList, and read by isInBlackList and addToContactList, so
    /// setContactList must run before either of them.
    /// </summary>
    private List<FriendInfo> friendList;
    /// <summary>
    /// Name of the open conversation; text 130133 is the same name given to the all-contacts entry
    /// at index 0.
    /// </summary>
    public string currentContactName = LanguageMgr.getValue(130133);

    public int freeChatCount;

    protected override void init() {
        MessageManager.register((int)CMDDEF.RECV_MSG_RESPONE, new MessageHandle(_recRecvMsgRespone));
        MessageManager.register((int)CMDDEF.SEND_MSG_RESPONE, new MessageHandle(_recSendMsgRespone));
        MessageManager.register((int)CMDDEF.SEND_PUBLIS_MSG_RESPONE, new MessageHandle(_recSendPublicMsgRespone));
        MessageManager.register((int)CMDDEF.SEND_MSG_TO_CLIENT_RESPONE, new MessageHandle(_recSendMsgToClientRespone));
        MessageManager.register((int)CMDDEF.GET_FREE_CHAT_COUNT_RESPONE, new MessageHandle(_recGetFreeChatCountRespone));
        FriendManager.instance.OnListChanged += setContactList;
    }

    /// <summary>
    /// 发送信息到玩家 
    /// </summary>
    /// <param name="senderName"></param>
    /// <param name="recvName"></param>
    /// <param name="text"></param>
    public void reqSendMsgRequest(string senderName, string recvName, string text) {
        SendMsgRequest data = new SendMsgRequest();

        data.send_name = senderName;
        data.recv_name = recvName;
        data.data = text;
        NetManager.Instance.sendMessage(data, SEVER_TYPE.GAME_SERVER);
    }

    private void _recSendMsgRespone(int id, byte[] buff) {
        SendMsgRespone data = new SendMsgRespone(buff);

        // Any flag other than 0 confirms delivery, so the sent text is added to the private chat
        // view.
        if (data.flag == 0)//玩家不在线
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130258), NotifyType.confirm);
        }
        else
        {
            PrivateChatInfo.instance.addSelfText();         
        }
    }

    /// <summary>
    /// 收到玩家发来的信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recRecvMsgRespone(int id, byte[] buff) {
        RecvMsgRespone data = new RecvMsgRespone(buff);

        string name = data.name;
        string text = data.data;
        addConversation(name, text);

        // The reminder appears only when the sender is not the open conversation.
        if (currentContactName != name && PrivateChatInfo.instance != null)
        {            
            PrivateChatInfo.instance.showMsgRemind(name);
        }

        // The chat prompt is raised unless the chat window is the one currently open.
        if (OnShowMsgPromt != null && HallController.Instance.NowWin != HallSunWin.Chat)
        {
            OnShowMsgPromt.Invoke(MsgPromtType.Chat, true);
        }
    }

    /// <summary>
    /// The sender matching text 130259 gets type 2. Blacklisted senders are stored with type 1 but
    /// reported to AddChatText with type 0, and every other sender gets 1.
    /// </summary>
    private void _recSendMsgToClientRespone(int id, byte[] buff) {
        SendMsgToClientRespone data = new SendMsgToClientRespone(buff);
        string name = data.name;
        string text = data.data;
        int textType = 0;

        // Drops the oldest entry when 50 are held, keeping the list at 50 as long as entries are
        // added only here.
        if (allWorldChatInfo.Count == 50)
        {
            allWorldChatInfo.RemoveAt(0);
        }

        string nameText = name + LanguageMgr.getValue(130143);
        string content = nameText + LanguageMgr.getValue(130136) + text + "[-]";

        ChatInfo info;
        info.name = name;
        info.text = content;
        info.textType = 1;
        if (name == LanguageMgr.getValue(130259))
        {
            textType = 2;
            info.textType = 2;
        }
        else if (!isInBlackList(name))
        {
            textType = 1;
            info.textType = 1;
        }
        allWorldChatInfo.Add(info);
        AddChatText(name, text, textType);
    }


    /// <summary>
    /// 发送信息到平台
    /// </summary>
    /// <param name="text"></param>
    public void reqSendPublicMsgRequest(string text) {
        SendPublicMsgRequest data = new SendPublicMsgRequest();

        data.uin = Global.userInfo.uin;
        data.data = text;

        NetManager.Instance.sendMessage(data, SEVER_TYPE.GAME_SERVER);
    }

    private void _recSendPublicMsgRespone(int id, byte[] buff) {
        SendPublicMsgRespone data = new SendPublicMsgRespone(buff);
        // Only a flag of 1 lets the world chat window go ahead with its send.
        if (data.flag == 1)
        {
            WorldChatInfo.instance.sendMessage();
        }
    }

    /// <summary>
    /// 设置战斗场景聊天玩家列表
    /// </summary>
    public void setContactList() {
        // The contact list is rebuilt from scratch, so strangers added earlier are dropped on
        // every friend-list change.
        contactPlayerList.Clear();
        friendList = FriendManager.instance.listFriend;
        FriendData tempFriend;

        tempFriend.userID = 0;
        tempFriend.icon = LanguageMgr.getValue(130260);
        tempFriend.nickName = LanguageMgr.getValue(130133);
        tempFriend.relationship = RelationshipType.All;
        contactPlayerList.Add(tempFriend);
        int count = friendList.Count;
        for (int i = 0; i < count; i++) {
            // Type 2 entries are left out here, and they are what isInBlackList treats as blocked.
            if (friendList[i].f_type != 2) {
                tempFriend.userID = (int)friendList[i].f_uin;
                tempFriend.icon = friendList[i].f_icon;
                tempFriend.nickName = friendList[i].f_name;
                tempFriend.relationship = RelationshipType.Friend;
                contactPlayerList.Add(tempFriend);
            }
        }
        if (OnContactListChanged != null)
            OnContactListChanged();
    }   
    /// <summary>
    /// Matches by nickname across every contact entry, including strangers and the all-contacts
    /// entry.
    /// </summary>
    public bool containsFriend(string name) {
        foreach (FriendData friendData in contactPlayerList) {
            if (friendData.nickName == name)
                return true;
        }
        return false;
    }

    private bool isInBlackList(string name) {
        foreach (FriendInfo friend in friendList) {
            if (friend.f_name == name && friend.f_type == 2) {
                return true;
            }
        }
        return false;
    }

    private bool containsChatText(string name) {
        for (int i = 0; i < allChatInfo.Count; i++) {
            if (allChatInfo[i].name == name) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An unknown sender is added as a stranger first so the contact list shows it. The stored text
    /// is the name, text 130261 and a newline, then text 130136, the message and a closing '[-]'.
    /// </summary>
    private void addConversation(string name, string text) {

        if (!containsFriend(name))
        {
            addStranger(name);
            if (OnContactListChanged != null)
                OnContactListChanged();
        }

        ChatInfo info;
        string nameText = name + LanguageMgr.getValue(130261) + '\n';
        string content = nameText + LanguageMgr.getValue(130136) + text + "[-]";

        info.name = name;
        info.text = content;
        info.textType = 1;
        allChatInfo.Add(info);

        // Listeners are told only when the open conversation is this sender or the all-contacts
        // view.
        if (currentContactName == name || currentContactName == LanguageMgr.getValue(130133))
        {
            if (OnChatChanged != null)
                OnChatChanged(currentContactName);
        }
    }


    /// <summary>
    /// Adds the name as a stranger only when it is in neither the raw friend list, which includes
    /// blocked entries, nor the contacts, and then opens the chat with it.
    /// </summary>
    public void addToContactList(string name) {
        bool inList = false;
        int count = friendList.Count;
        for (int i = 0; i < count; i++) {
            if (friendList[i].f_name == name) {
                inList = true;
                break;
            }
        }
        if (!inList && !containsFriend(name))
            addStranger(name);
        PrivateChatInfo.instance.setCurrentChat(name);
    }

    /// <summary>
    /// Strangers go in at index 1, right after the all-contacts entry, so the newest one comes
    /// first. This needs setContactList to have filled index 0 already.
    /// </summary>
    private void addStranger(string name) {
        FriendData freind;
        freind.userID = 0;
        freind.icon = LanguageMgr.getValue(130142);
        freind.nickName = name;
        freind.relationship = RelationshipType.Stranger;
        contactPlayerList.Insert(1, freind);
    }


    /// <summary>
    /// 获取免费消息条数
    /// </summary>
    public void reqGetFreeChatCountRequest() {
        GetFreeChatCountRequest data = new GetFreeChatCountRequest();
        data.uin = Global.userInfo.uin;

        NetManager.Instance.sendMessage(data, SEVER_TYPE.GAME_SERVER);
    }
    /// <summary>
    /// Stores the count and refreshes the free-count display in the world chat window.
    /// </summary>
    private void _recGetFreeChatCountRespone(int id, byte[] buff) {
        GetFreeChatCountRespone data = new GetFreeChatCountRespone(buff);
        freeChatCount = (int)data.number;
        WorldChatInfo.instance.setFreeCountShow();
    }
}
