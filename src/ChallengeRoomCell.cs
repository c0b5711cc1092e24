/*
 * One entry in the challenge room list. It shows the room name, the current or next match time, a
 * type sprite and a countdown of seconds left, which ChRoomInfo reads as leftTime. When the
 * countdown reaches zero while the room info window is active and the hall shows the Challenge
 * window, it asks RoomManager for the challenge area's room list again. Clicking the cell records
 * it as the selected room and opens the info window with its data.
 */
using UnityEngine;

public class ChallengeRoomCell : MonoBehaviour
{
    private UILabel roomNameLabel;      //定义逐鹿房间名标签

    private UILabel openTimeLabel;      //定义开赛时间标签

    private UILabel countdownLabel;     //定义倒计时标签

    private UISprite roomTypeSprite;    //定义房间类型图片

    private UISprite background;        //定义背景图片

    [HideInInspector]
    public float leftTime;              //定义剩余时间

    private bool isCountdownTime = false;//定义倒计时标记

    [HideInInspector]
    public FishStructs.RoomListData roomData;

    void Awake()
    {
        // Children are found by exact name, so the prefab must contain all five.
        roomNameLabel = transform.Find("RoomNameLabel").GetComponent<UILabel>();
        openTimeLabel = transform.Find("OpenTimeLabel").GetComponent<UILabel>();
        countdownLabel = transform.Find("CountdownLabel").GetComponent<UILabel>();
        roomTypeSprite = transform.Find("RoomTypeSprite").GetComponent<UISprite>();
        background = transform.Find("background").GetComponent<UISprite>();

        // The handler reads roomData at click time, so it follows the latest updateCell.
        UIEventListener.Get(gameObject).onClick = delegate(GameObject go)
        {
            onRoomClick(roomData);
        };
    }

	// Update is called once per frame
	void Update () 
    {
        if (isCountdownTime)
        {
            leftTime -= Time.deltaTime;
            if (leftTime <= 0)
            {
                // The flag is cleared first so the list request is sent once per countdown.
                isCountdownTime = false;
                leftTime = 0;
                if (RoomInfoWin.instance != null && RoomInfoWin.instance.gameObject.activeInHierarchy 
                    && HallController.Instance.NowWin == HallSunWin.Challenge)
                {
                    RoomManager.instance.reqRoom(HallManager.instance.challengeArea.area_id);
                }
            }
            countdownLabel.text = QwCountdown.TimeCountdown(leftTime);
        }
	}

    //更新房间Cell
    public void updateCell(FishStructs.RoomListData room)
    {
        roomData = room;

        roomNameLabel.text = room.room_name;

        // openflag 0 shows the end time; any other value shows the next start time.
        if (room.openflag == 0)
        {
            openTimeLabel.text = LanguageMgr.getValue(130105) + room.endtime + LanguageMgr.getValue(130106);    //正在比赛 距离
        }
        else
        {
            // nexttime is split as hour:minute and needs at least two parts. Hours above 24 mean
            // the following day: "25:30" shows as "1:30" with the 130107 prefix. An hour of
            // exactly 24 takes the other branch and shows nexttime unchanged.
            string[] time = room.nexttime.Split(':');
            int hour = int.Parse(time[0]);
            if (hour > 24)
            {
                openTimeLabel.text = LanguageMgr.getValue(130107) + (hour - 24) + ":" + time[1] + LanguageMgr.getValue(130108);   //下一场 于明天
            }
            else
            {
                openTimeLabel.text = LanguageMgr.getValue(130109) + room.nexttime + LanguageMgr.getValue(130108);     //下一场 于
            }
        }

        // Each update restarts the countdown from the server's lefttime.
        leftTime = (float)room.lefttime;
        isCountdownTime = true;
        
        // The background sprite name is built from room_flag; flags other than 1 and 2 keep the
        // previous type sprite.
        background.spriteName = "房间底" + room.room_flag;

        if (room.room_flag == 1)    //奖券
        {
            roomTypeSprite.spriteName = "新奖券2";
        }
        else if(room.room_flag == 2)                          //金币
        {
            roomTypeSprite.spriteName = "新奖券1";
        }

        roomTypeSprite.MakePixelPerfect();
    }

    //点击Cell事件
    void onRoomClick(FishStructs.RoomListData roomData)
    {
        // Set before the window opens because ChRoomInfo reads this cell's leftTime through
        // selectedRoom.
        ChallengeRoomPanel.instance.selectedRoom = gameObject;
        ChallengeRoomPanel.instance.showRoomInfoWin(roomData);
    }
   
}
