/*
 * Holds the badge objects for mail, chat, bag and activity, and shows or hides one of them when
 * ChatManager, MailManager or ActivityManager raises OnShowMsgPromt. Other code, such as
 * MailPanel, calls showMsgPromt directly through the static instance.
 */
using UnityEngine;
using Sunny;


public class MessagePromt : MonoBehaviour
{
    public static MessagePromt instance;

    public GameObject mailPromt;
    public GameObject chatPromt;
    public GameObject knapsackPromt;//背包通知
    public GameObject ActivityPromt;//活动消息通知

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

        // Each handler added here is removed again in OnDestroy.
        Singleton<ChatManager>.instance.OnShowMsgPromt += showMsgPromt;
        Singleton<MailManager>.instance.OnShowMsgPromt += showMsgPromt;
        Singleton<ActivityManager>.instance.OnShowMsgPromt += showMsgPromt;
    }

    void OnDestroy()
    {
        Singleton<ChatManager>.instance.OnShowMsgPromt -= showMsgPromt;
        Singleton<MailManager>.instance.OnShowMsgPromt -= showMsgPromt;
        Singleton<ActivityManager>.instance.OnShowMsgPromt -= showMsgPromt;
    }

    //ShowMsgPromt
    public void showMsgPromt(MsgPromtType msgType,bool bShow)
    {
        // Message types without a case here are ignored.
        switch (msgType)
        {
            case MsgPromtType.Mail:
                mailPromt.SetActive(bShow);
                break;
            case MsgPromtType.Bag:
                knapsackPromt.SetActive(bShow);
                break;
            case MsgPromtType.Chat:
                chatPromt.SetActive(bShow);
                break;
            case MsgPromtType.Activity: //ActivityPromt  
                ActivityPromt.SetActive(bShow);
                break;
            default:
                break;
        }
    }

}// class end
