/*
 * Fills one row of the mailbox list with the sender, title and formatted send time, and on click
 * asks MailManager to read that mail by its id.
 */
using UnityEngine;

public class MailUI : MonoBehaviour
{
    UISprite _mailIconSprite;
    UILabel _mailTypeLabel;
    UILabel _senderLabel;
    UILabel _timeLabel;
    private FishStructs.NewMailInfo _mailInfo;

    void Awake()
    {
        // Child widgets are found by name once; setMaiUI fails if any of them is missing.
        _mailIconSprite = transform.Find("MailIcon").GetComponent<UISprite>();
        _mailTypeLabel = transform.Find("MailTypeLabel").GetComponent<UILabel>();
        _senderLabel = transform.Find("SenderLabel").GetComponent<UILabel>();
        _timeLabel = transform.Find("TimeLabel").GetComponent<UILabel>();

        UIEventListener.Get(gameObject).onClick = (GameObject go) =>
        {     
            _onMailClick();
        };
    }

    /// <summary>
    /// 更新邮箱列表
    /// </summary>
    public void setMaiUI(FishStructs.NewMailInfo mail)
    {
        _mailInfo = mail;
        _senderLabel.text = mail.sender_name;

        _mailTypeLabel.text = mail.title;

        // send_time is read as fixed-width digits: four for the year, then two each for month,
        // day, hour, minute and second. A string shorter than 14 characters makes Substring throw
        // ArgumentOutOfRangeException.
        string sendTime = mail.send_time;
        string year = sendTime.Substring(0,4);
        string month = sendTime.Substring(4, 2);
        string day = sendTime.Substring(6, 2);

        string hour = sendTime.Substring(8,2);
        string minute = sendTime.Substring(10,2);
        string second = sendTime.Substring(12,2);

        _timeLabel.text = year + "." + month + "." + day + "  "+ hour + ":" + minute + ":" + second;
    }

    void _onMailClick()
    {
        Singleton<MailManager>.instance.reqReadMailRequest(_mailInfo.mail_id);
    }

    public int mailId()
    {       
        return (int)_mailInfo.mail_id;
    }
}
