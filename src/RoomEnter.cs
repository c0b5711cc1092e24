/*
 * Entry popup for the joy and PvP modes that shows when each one opens. show plays the
 * ShowAnimation and fills the open-time labels from the room list on opening. On closing it sets
 * HallController's current window to Hall outside a game or to None inside one.
 */
using UnityEngine;

public class RoomEnter : MonoBehaviour {

    UILabel _joyOpenTimeLabel;
    UILabel _pvpOpenTimeLabel;
    GameObject _btnClose;

    void Awake()
    {
        _joyOpenTimeLabel = transform.Find("JoyEnter/OpenTimeLabel").GetComponent<UILabel>();
        _pvpOpenTimeLabel = transform.Find("PkEnter/OpenTimeLabel").GetComponent<UILabel>();
        _btnClose = transform.Find("CloseButton").gameObject;

        UIEventListener.Get(_btnClose).onClick = delegate(GameObject go) {
            onCloseButtonClick();
        };
    }

    public void show(bool bShow)
    {
        gameObject.GetComponent<ShowAnimation>().Show(bShow);
        if (bShow)
        { 
            setGameOpenTime();

        }
        else
        {
            if (!Singleton<SceneManager>.instance.IsInGame)
            {
                HallController.Instance.NowWin = HallSunWin.Hall;
            }
            else
            {
                HallController.Instance.NowWin = HallSunWin.None;

            }
        }
    }

    /// <summary>
    /// Scans from the end of the list for the last PVP or PVE room and the last JOY room. Index 0
    /// is checked as well.
    /// </summary>
    void setGameOpenTime()
    {
        RoomData pvpRoom = null, joyRoom = null;
        System.Collections.Generic.List<RoomData> roomList = Singleton<DataManager>.instance.getRoomList();
        int count = roomList.Count;
        for (int i = count - 1; i >= 0; i--)
        {
            if (pvpRoom == null)
            {
                // PVE rooms share the PvP label.
                if ((roomList[i].roomFlag == (int)RoomFlag.PVP)  || (roomList[i].roomFlag == (int)RoomFlag.PVE))
                {
                    pvpRoom = roomList[i];
                }
            }
            if (roomList[i].roomFlag == (int)RoomFlag.JOY && joyRoom == null)
            {
                joyRoom = roomList[i];
            }
        }

        _joyOpenTimeLabel.text = getOpenTime(joyRoom);
        _pvpOpenTimeLabel.text = getOpenTime(pvpRoom);
    }

    string getOpenTime(RoomData roomData)
    {
        return timeFormat(roomData.openTime);
    }

    /// <summary>
    /// Turns a string of HHMM ranges separated by ';' into display text: 0900-1130;1900-2100
    /// becomes 09:00-11:30, then a newline, then 19:00-21:00.
    /// </summary>
    string timeFormat(string openTime)
    {
        string strTime = string.Empty;
        // "0" or an empty string means there is no schedule, so a localized text is shown instead.
        if(openTime == "0" || openTime == string.Empty)
            return LanguageMgr.getValue(150024);
        string[] s = openTime.Split(';');
        for (int i = 0; i < s.Length; i++)
        {
            string[] str = s[i].Split('-');
            // Each time must have at least four characters: the first two become the hours and the
            // next two the minutes.
            string s1 = str[0].Substring(0, 2) + ":";
            string s2 = str[0].Substring(2, 2) + "-";

            strTime += s1 + s2;
            // A range with no end time keeps its trailing dash, as in 09:00-.
            if (str.Length > 1)
            {
                s1 = str[1].Substring(0, 2) + ":";
                s2 = str[1].Substring(2, 2);
                strTime += s1 + s2;
            }
            // Ranges are separated by newlines, with none after the last one.
            if (i != s.Length - 1)
                strTime += "\n";
        }
        return strTime;
    }

    void onCloseButtonClick()
    {
        show(false);
    }
}
