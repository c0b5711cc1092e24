/*
 * Shows the monthly check-in window. updateCheckInPanel takes the server's query response and
 * converts its timestamp to a local date. It expands the detail bitmask into a binary string in
 * which the character at Length minus day is that day's checked flag. It sets the check-in button
 * from today's flag, fills the consecutive and total award sections from DataManager, draws the
 * calendar and calls Show(true). Clicking check-in sends a request through CheckInManager and
 * disables the button; showAwardPanel later shows the VIP-scaled gold from the sign-in reply. Show
 * keeps the hall sub-state in step, and on hide it chains either to the VIP package or to the room
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CheckInPanel : MonoBehaviour
{
    /// <summary>
    /// Matches the calendar cells Item_0 to Item_41: six rows of seven, enough for a Sunday-first
    /// offset of up to six plus a 31-day month.
    /// </summary>
    private const int _totalDateNum = 42;

    private GameObject window;

    private GameObject _closeButton;
    private GameObject _checkInSprite;
    private GameObject _vipLabel;
    private GameObject _btnCheckIn;
    private GameObject _btn15DaysAward;
    private GameObject _btn25DaysAward;
    private UILabel _dateLabel;

    public GameObject newMessagePromt;

    /// <summary>
    /// Set from outside through SetIsFirstTime and consumed on the first hide, which then shows the
    /// VIP package instead of the room list.
    /// </summary>
    bool isFirstTime;

    public void SetIsFirstTime(bool isFirstTime)
    {
        this.isFirstTime = isFirstTime;
    }

    private static CheckInPanel _instance;
    public static CheckInPanel Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // A plain static set on each Awake, so the most recently awakened panel is the one
        // Instance returns.
        _instance = this;

        window = transform.Find("Window").gameObject;
        _closeButton = transform.Find("Window/BtnClose").gameObject;
        _checkInSprite = transform.Find("Window/CheckInSprite").gameObject;
        _vipLabel = _checkInSprite.transform.Find("Detail/VipLabel").gameObject;
        _btnCheckIn = _checkInSprite.transform.Find("CheckIn/Button").gameObject;
        _dateLabel = _checkInSprite.transform.Find("Statistics/Month/Label").gameObject.GetComponent<UILabel>();
        _btn15DaysAward = window.transform.Find("Item_15").gameObject;
        _btn25DaysAward = window.transform.Find("Item_25").gameObject;

        UIEventListener.Get(_vipLabel).onClick = go =>
            {
                showVipPanel();
            };

        UIEventListener.Get(_btnCheckIn).onClick = go =>
        {
            onBtnCheckInClicked();
        };

        UIEventListener.Get(_closeButton).onClick = go =>
        {
            Show(false);
        };

        // Registered for the component's lifetime and removed in OnDestroy, so logout can close an
        // open window.
        EventSystem.register((int)AllEvent.LogOut, OnLogout);
    }

    void OnDestroy()
    {
        EventSystem.unregEvent((int)AllEvent.LogOut, OnLogout);
    }

    private void OnLogout(int id, object parm)
    {
        GameObject black = transform.Find("Window/black").gameObject;
        // The active black overlay marks the window as open. Logout only resets the sub-state and
        // hides the overlay; it does not run Show(false), so nothing chains to the VIP package or
        // room list.
        if (true == black.activeInHierarchy)
        {
            // 关闭签到窗口
            MainApp.Instance.SetHallSubState(HallSubState.None);
            black.SetActive(false);
        }
        else
        {
        }
    }

    public void updateCheckInPanel(FishStructs.protoQuerySignInRespone msg)
    {
        DateTime date = new DateTime();

        date = UnixTimestampToDateTime(msg.nowtime);
        
        // Bit n minus 1 holds day n. For example, detail 5 becomes 29 zeros followed by 101; day 1
        // reads index 31, giving 1, and day 2 reads index 30, giving 0. Padding to 32 keeps the
        // indexing valid for any day up to 31.
        string flags = Convert.ToString((long)msg.detail, 2);

        while (flags.Length < 32)
        {
            flags = "0" + flags;
        }

        string flag = flags.Substring(flags.Length - date.Day, 1);

        UILabel btnLabel = _btnCheckIn.transform.Find("Label").GetComponent<UILabel>();
        GameObject btnTip = _btnCheckIn.transform.Find("RedPoint").gameObject;

        // A 0 means today is not yet checked in, so the button, its red point and the outer
        // new-message prompt are all enabled.
        if (flag == "0")
        {
            btnLabel.text = LanguageMgr.getValue(150054);
            _btnCheckIn.GetComponent<Collider>().enabled = true;
            
            newMessagePromt.SetActive(true);            
            btnTip.SetActive(true);
        }
        else
        {
            btnLabel.text = LanguageMgr.getValue(150055);
            _btnCheckIn.GetComponent<Collider>().enabled = false;
            
            newMessagePromt.SetActive(false);
            btnTip.SetActive(false);
        }


        _dateLabel.text = date.ToString("yyyy年MM月");
        updateSerialAward((int)msg.contiTimes);
        updateTotalAward((int)msg.totalTimes);

        CreateCalendar(date, flags);

        Show(true);
    }
    /// <summary>
    /// 更新连续签到的奖励界面
    /// </summary>
    /// <param name="days">连续签到的天数</param>
    private void updateSerialAward(int days)
    {
        UILabel serialLabel = _checkInSprite.transform.Find("Statistics/Serial/daysLabel").GetComponent<UILabel>();
        serialLabel.text = days + LanguageMgr.getValue(150056);
        // Days are capped at 7 because only items 2 to 7 exist. For example, 3 days marks Item_2
        // and Item_3 as done, while Item_4 to Item_7 show their own day counts.
        int awardDays = Math.Min(7, days);
        for (int i = 2; i <= 7; i++)
        {
            GameObject item = _checkInSprite.transform.Find("SerialAward/Item_" + i).gameObject;
            UILabel label = item.transform.Find("checkInLabel").GetComponent<UILabel>();
            if (i <= awardDays)
            {
                label.text = LanguageMgr.getValue(150055);
            }
            else
            {
                label.text = i + LanguageMgr.getValue(150056);
            }
        }

        List<ActivityData> serialList = Singleton<DataManager>.instance.getSerialCheckInList();
        foreach (ActivityData item in serialList)
        {
            RewardData reward = Singleton<DataManager>.instance.getReward((int)item.rewardID);

            // Each configured consecutive reward names its slot by actValue, which selects the
            // Item_ node whose gold text is filled.
            GameObject obj = _checkInSprite.transform.Find("SerialAward/Item_" + item.actValue).gameObject;
            UILabel goldLabel = obj.transform.Find("Label").GetComponent<UILabel>();
            goldLabel.text = reward.gold + LanguageMgr.getValue(150025);
        }
    }
    /// <summary>
    /// 更新累计的奖励界面
    /// </summary>
    /// <param name="days">累计签到的天数</param>
    private void updateTotalAward(int days)
    {
        UILabel totalLabel = _checkInSprite.transform.Find("Statistics/Total/daysLabel").GetComponent<UILabel>();
        totalLabel.text = days + LanguageMgr.getValue(150056);

        UILabel daysLabel15 = _btn15DaysAward.transform.Find("totalLabel").GetComponent<UILabel>();
        UILabel daysLabel25 = _btn25DaysAward.transform.Find("totalLabel").GetComponent<UILabel>();
        // The 15 and 25 thresholds match the Item_15 and Item_25 buttons and the switch cases
        // below.
        if (days >= 15)
        {
            daysLabel15.text = LanguageMgr.getValue(150039);
        }
        else
        {
            daysLabel15.text = LanguageMgr.getValue(150057);
        }
        if (days >= 25)
        {
            daysLabel25.text = LanguageMgr.getValue(150039);
        }
        else
        {
            daysLabel25.text = LanguageMgr.getValue(150058);
        }

        List<ActivityData> totalList = Singleton<DataManager>.instance.getTotalCheckInList();
        foreach (ActivityData item in totalList)
        {
            switch (item.actValue)
            {
                case 15:
                    RewardData rewardData15 = Singleton<DataManager>.instance.getReward((int)item.rewardID);
                    // The click handler is reassigned on every update, so the latest reward data
                    // replaces the earlier handler instead of stacking with it.
                    UIEventListener.Get(_btn15DaysAward).onClick = go =>
                    {
                        clickEvent(_btn15DaysAward.transform, LanguageMgr.getValue(150059) + "\n" + rewardData15.gold + LanguageMgr.getValue(150025));
                    };
                    break;
                case 25:
                	RewardData rewardData25 = Singleton<DataManager>.instance.getReward((int)item.rewardID);
                    UIEventListener.Get(_btn25DaysAward).onClick = go =>
                    {
                        clickEvent(_btn25DaysAward.transform, LanguageMgr.getValue(150060) + "\n" + rewardData25.gold + LanguageMgr.getValue(150025));
                    };
                    break;
            }
        }
    }

    private void clickEvent(Transform t, string msg)
    {
        TipsPanel.Instance.showRewardDetailWin(t, msg);
    }
    /// <summary>
    /// 使用Unix时间戳,获取时间，本方法得出的时间为本地时区的时间。
    /// </summary>
    /// <param name="timestamp"></param>
    /// <returns></returns>
    public static DateTime UnixTimestampToDateTime(long timestamp)
    {
        // Adds the seconds to the UTC epoch and then converts to local time, so the day used for
        // flag lookup follows the device's time zone.
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
    }

    private void CreateCalendar(DateTime dateTime, string flags)
    {
        // Subtracting Day minus 1 days gives the 1st of the same month; for example, the 17th
        // steps back 16 days.
        DateTime firstDateTime = dateTime.AddDays(-(dateTime.Day - 1)); //这个月第一天的日期，dateTime是当前日期
        // The weekday of the 1st gives the number of leading cells taken by the previous month,
        // with Sunday as the first column.
        int days = GetDays(firstDateTime.DayOfWeek);

        DateTime lastMonthDateTime = firstDateTime.AddDays(-1);//上个月的最后一天的日期
        //得出显示界面最前面几个日期的值(也就是最后一月的末尾几天)
        List<string> dateList = new List<string>();
        for (int i = 0; i < days; i++)
        {
            // For example, a month that starts on Wednesday has 3 leading cells; if the previous
            // month ended on the 30th, they show 28, 29 and 30.
            int latedayInDay = lastMonthDateTime.Day - days + i + 1;
            dateList.Add(latedayInDay.ToString());
        }

        for (int i = 0; i < _totalDateNum; i++)
        {
            GameObject a = transform.Find("Window/CheckInSprite/Statistics/Calender/Item_" + i).gameObject;
            GameObject check = a.transform.Find("isCheckedIn").gameObject;
            // Every cell is reset to the unchecked, default-sprite state before being filled,
            // because the same cells are reused on each update.
            check.SetActive(false);
            UILabel label = a.transform.Find("Label").GetComponent<UILabel>();
            UISprite sprite = a.transform.GetComponent<UISprite>();

            sprite.spriteName = "Image_picture6";           

            if (i < days)
            {
                label.text = dateList[i];
            }
            else
            {
                // Cell i shows the date i minus days after the 1st. Cells past the month's end
                // therefore show the next month's early dates and keep the default styling.
                DateTime thisDateTime = firstDateTime.AddDays(i - days);
                label.text = thisDateTime.Day.ToString();   //显示的数字

                if (dateTime.Month == thisDateTime.Month)
                {
                    label.color = Color.white;
                   
                    sprite.spriteName = "Image_picture3";

                    // Uses the same bit lookup as today's flag, so each current-month day shows
                    // its checked mark from the server bitmask.
                    string flag = flags.Substring(flags.Length - thisDateTime.Day, 1);
                    check.SetActive(flag == "1" ? true : false);


                    // Only reached for cells inside the current month, so comparing Day alone
                    // identifies today.
                    if (dateTime.Day == thisDateTime.Day) //标记当天
                    {
                        sprite.spriteName = "Image_picture4";
                    }
                }
                else
                {

                }
            }   
        }
    }

    /// <summary>
    /// Maps Sunday through Saturday to 0 through 6, the count of leading cells before the 1st; the
    /// default branch returns 0.
    /// </summary>
    private int GetDays(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Sunday:
                return 0;
            case DayOfWeek.Monday:
                return 1;
            case DayOfWeek.Tuesday:
                return 2;
            case DayOfWeek.Wednesday:
                return 3;
            case DayOfWeek.Thursday:
                return 4;
            case DayOfWeek.Friday:
                return 5;
            case DayOfWeek.Saturday:
                return 6;
            default:
                return 0;
        }
    }

    public void Show(bool visible)
    {
        // The CHECK_IN feature switch can veto showing. When it is off, even Show(true) takes the
        // hide branch, including its chaining to the VIP package or room list.
        visible = visible 
            && Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.CHECK_IN);

        window.GetComponent<ShowAnimation>().Show(visible);
        GameObject black = transform.Find("Window/black").gameObject;
        if (visible)
        {
            MainApp.Instance.SetHallSubState(HallSubState.CheckInPanel);
            black.SetActive(true);
        }
        else
        {
            MainApp.Instance.SetHallSubState(HallSubState.None);
            // The first hide after SetIsFirstTime(true) opens the VIP package once; every later
            // hide returns to the room list.
            if (isFirstTime)
            {
                isFirstTime = false;
                Singleton<VipPackageManager>.instance.show();
            }
            else
            {
                HallWindow.Instance.ShowRoomList();
            }
            black.SetActive(false);
        }
    }
    private void onBtnCheckInClicked()
    {
        Singleton<CheckInManager>.instance.reqCheckInActionRequest();
        // Disabled until the next updateCheckInPanel sets it from the server flag, so repeated
        // clicks cannot send more requests meanwhile.
        _btnCheckIn.GetComponent<Collider>().enabled = false;
    }

    public void showAwardPanel(FishStructs.protoSignInRespone msg)
    {
        int vipLv = (int)Global.userInfo.vip;
        VipData vipData = Singleton<DataManager>.instance.getVip(vipLv);
        double vipPlus = 1;
        if (null != vipData)
        {
            // vipSiginPlus is a percentage, so 150 gives a factor of 1.5. Without VIP data the
            // factor stays 1; for example, 1000 gold with a factor of 1.5 shows 1500.
            vipPlus = vipData.vipSiginPlus / 100d;
        }
        else
        {
            Debug.Log("vipData is null");
        }

        RewardData eachDate = Singleton<DataManager>.instance.getReward((int)msg.signInReward);
        // Any reward id with no RewardData leaves its amount at 0 instead of failing.
        double eachDayGold = 0, contiGold = 0, totalGold = 0;
        if (null != eachDate)
        {
            eachDayGold = eachDate.gold * vipPlus;
        }

        RewardData continueDate = Singleton<DataManager>.instance.getReward((int)msg.contiReward);
        if (null != continueDate)
        {
            contiGold = continueDate.gold * vipPlus;
        }

        RewardData totalDate = Singleton<DataManager>.instance.getReward((int)msg.totalReward);
        if (null != totalDate)
        {
            totalGold = totalDate.gold * vipPlus;
        }

        AwarPanel.instance.show(eachDayGold, contiGold, totalGold);
		//显示特效
		GoldEffect.instance.playGiftEffect();
    }
    public void showVipPanel()
    {
		HallController.Instance.ChangeWindow(HallSunWin.Recharge);
    }
}
