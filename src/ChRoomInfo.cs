/*
 * Shows one challenge room's details inside the room info window: status, entry fee, entry button
 * state, rewards, the player's own rank and a countdown. updateUI is reached through Show,
 * RoomInfoWin.updateRoonInfo or OnEnable. It stores the room data that the button handler and
 * setEnterButtonEnabled later read, asks RoomManager for the player's rank, and starts the
 * countdown. The countdown starts from the selected ChallengeRoomCell's time outside a scene, or
 * from the room data inside one, and calls RoomManager.enterArea(4u, 2) when it reaches zero.
 * Clicking the button leaves any current game before requesting entry to the room.
 */
using UnityEngine;
using System.Collections.Generic;

//逐鹿房间信息页
public class ChRoomInfo : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awakened instance.
    /// </summary>
    public static ChRoomInfo instance;

    public UILabel timeLabel;               //定义倒计时标签

    public GameObject btnStartGame;         //定义开始游戏按钮

    public GameObject rankCell;             //定义个人排名单元

    public UILabel rewardLabel;

    public UILabel statusLabel;             //定义房间状态标签

    public GameObject fx;                   //定义按钮特效

    public UILabel goldLabel;               //定义报名费标签

    public GameObject gameCount;            //定义次数已满提示

    public UILabel huafeika;                //定义道具奖励标签

    public GameObject reward1;
    public GameObject reward2;
    public GameObject reward3;

    /// <summary>
    /// Seconds remaining, decremented each frame in Update while isCountdownTime is set.
    /// </summary>
    private float leftTime;                 //定义剩余时间

    /// <summary>
    /// The room last passed to updateUI, read by the click handler and setEnterButtonEnabled, so it
    /// must be set before either of them runs.
    /// </summary>
    private FishStructs.RoomListData _roomData;

    private bool isCountdownTime;           //定义倒计时标记

    void Awake()
    {
        instance = this;

        // The delegate reads _roomData when clicked, not when registered, so it enters whichever
        // room updateUI last stored.
        UIEventListener.Get(btnStartGame).onClick = delegate(GameObject go)
        {
            clkEnterGame(_roomData.room_id);
        };
    }

    void Start()
    {
        // setRankLabel shows the rank that updateUI requests from RoomManager.
        RoomManager.instance.OnUserRankChanged += setRankLabel;
    }

    void Update()
    {
        if (isCountdownTime)
        {
            leftTime -= Time.deltaTime;
            // The countdown is clamped to zero and the flag cleared before enterArea, so the call
            // happens once per countdown; the label still shows the final zero on this frame.
            if (leftTime <= 0)
            {
                leftTime = 0;
                isCountdownTime = false;
                RoomManager.instance.enterArea(4u, 2);
            }
            timeLabel.text = QwCountdown.TimeCountdown(leftTime);
        }
    }

    void OnEnable()
    {
        // Copies the selected cell's remaining time so this window's countdown matches the list
        // entry. On the first enable _roomData is still null, so updateUI is skipped.
        if (ChallengeRoomPanel.instance.selectedRoom != null)
        {
            leftTime = ChallengeRoomPanel.instance.selectedRoom.GetComponent<ChallengeRoomCell>().leftTime;
            timeLabel.text = QwCountdown.TimeCountdown(leftTime);
        }

        if (_roomData != null)
        {
            updateUI(_roomData);
        }
    }

    //传进房间数据，更新界面
    public void updateUI(FishStructs.RoomListData roomData)
    {
        _roomData = roomData;
        // The answer reaches rankCell through setRankLabel, subscribed in Start.
        RoomManager.instance.reqUserRankRequest(_roomData.room_id);
        setRewardLabel();

        // openflag 1 disables the button and hides the fee; any other value shows the fee and
        // enables the button subject to the entry counts.
        if (roomData.openflag == 1)
        {
            statusLabel.text = LanguageMgr.getValue(130113);
            setEnterButtonEnabled(false);
            goldLabel.gameObject.SetActive(false);
        }
        else
        {
            statusLabel.text = LanguageMgr.getValue(130114);
            setEnterButtonEnabled(true);
            goldLabel.gameObject.SetActive(true);

            // The cost icon child is looked up by a name taken from the language table, so that
            // entry must match the child's name in the prefab.
            Transform costIcon = goldLabel.gameObject.transform.Find(LanguageMgr.getValue(130115));
            // A cost of 0 hides the icon and shows a language-table text; otherwise the cost is
            // formatted after a cast to int.
            if (roomData.cur_cost == 0)
            {
                costIcon.gameObject.SetActive(false);
                goldLabel.text = LanguageMgr.getValue(130116);
            }
            else
            {
                costIcon.gameObject.SetActive(true);
                goldLabel.text = HallWindow.setNumberFormat((int)roomData.cur_cost);
            }
        }

        // Inside a scene the server's lefttime is used. Outside one, the list cell has been
        // counting down since the list arrived, so its time is used, which needs a selected cell.
        if (SceneManager.instance.isInScene())
        {
            leftTime = (float)roomData.lefttime;
        }
        else
        {
            leftTime = ChallengeRoomPanel.instance.selectedRoom.GetComponent<ChallengeRoomCell>().leftTime;
        }

        // A room with no time left calls enterArea(4u, 2) at once instead of starting the
        // countdown.
        if (leftTime > 0)
        {
            isCountdownTime = true;
        }
        else
        {
            RoomManager.instance.enterArea(4u, 2);
        }
    }

    public void Show(bool bShow, FishStructs.RoomListData roomData = null)
    {
        // Activating the object runs OnEnable first, which re-runs updateUI with the previous room
        // before this call applies the new one. With bShow true, roomData must be non-null because
        // updateUI reads it.
        gameObject.SetActive(bShow);
        if (bShow)
        {
            updateUI(roomData);
        }
    }

    //设置进入按钮状态
    public void setEnterButtonEnabled(bool enable)
    {
        // Reads _roomData's entry counts, so updateUI must have stored the room first; the button
        // needs a child named "Label".
        UILabel buttonLabel = btnStartGame.transform.Find("Label").GetComponent<UILabel>();

        if (enable)
        {
            // Entry count at or above the maximum turns the collider off, so NGUI delivers no
            // clicks, and shows gameCount. Example: maxchage_count 3 with chage_count 3 lands
            // here; chage_count 0 shows text 130118 and chage_count 1 shows 130119.
            if (_roomData.maxchage_count <= _roomData.chage_count)
            {
                btnStartGame.GetComponent<Collider>().enabled = false;
                buttonLabel.text = LanguageMgr.getValue(130117);
                fx.SetActive(false);
                gameCount.SetActive(true);
            }
            else
            {
                if (_roomData.chage_count == 0)
                {
                    buttonLabel.text = LanguageMgr.getValue(130118);
                }
                else
                {
                    buttonLabel.text = LanguageMgr.getValue(130119);
                }
                btnStartGame.GetComponent<Collider>().enabled = true;
                fx.SetActive(true);
                gameCount.SetActive(false);
            }
        }
        else
        {
            btnStartGame.GetComponent<Collider>().enabled = false;
            buttonLabel.text = LanguageMgr.getValue(130117);
            fx.SetActive(false);
        }
    }

    //更新奖励显示
    void setRewardLabel()
    {
        // Everything is hidden first so rewards from the previously shown room do not remain.
        huafeika.gameObject.SetActive(false);
        reward1.SetActive(false);
        reward2.SetActive(false);
        reward3.SetActive(false);

        // Only the first reward entry and its first item string are used.
        List<RewardData> rewards = DataManager.instance.getRewardByRoomID((int)_roomData.room_id);
        if (rewards.Count > 0)
        {
            int slot = 1;
            ItemData item = null;
            RewardData reward = rewards[0];
            // The item string is split on ':' and its first part parsed as the item id; a
            // non-numeric part makes int.Parse throw, and id 0 means no item.
            string[] itemParts = reward.items[0].Split(':');
            int itemId = int.Parse(itemParts[0]);
            if (itemId != 0)
            {
                item = DataManager.instance.getItem((uint)itemId);
                huafeika.gameObject.SetActive(true);
                huafeika.text = item.name;
                // The item uses the huafeika label rather than reward1 but still consumes slot 1.
                // Example: item, tickets and gold all present put tickets in reward2 and gold in
                // reward3; with item id 0, tickets go to reward1 and gold to reward2.
                slot++;
            }

            if (reward.ticket > 0)
            {
                setRewardSlot(slot, "奖券", HallWindow.setNumberFormat(reward.ticket));    //奖券
                slot++;
            }

            if (reward.gold > 0)
            {
                setRewardSlot(slot, "金币", HallWindow.setNumberFormat(reward.gold));      //金币
                slot++;
            }
        }
    }

    //在指定奖励位显示奖励
    void setRewardSlot(int slot, string spriteName, string text)
    {
        GameObject target = null;
        if (slot == 1)
        {
            target = reward1;
        }
        else if (slot == 2)
        {
            target = reward2;
        }
        else if (slot == 3)
        {
            target = reward3;
        }

        // Slots outside 1 to 3 are ignored.
        if (target == null)
        {
            return;
        }

        // Each reward object needs children named "Sprite" and "Label".
        target.SetActive(true);
        target.transform.Find("Sprite").GetComponent<UISprite>().spriteName = spriteName;
        target.transform.Find("Label").GetComponent<UILabel>().text = text;
    }

    public void setRankLabel(FishStructs.RankInfo rankInfo)
    {
        // Type 3 matches neither type branch in RankScore, so its type sprite is left as it is.
        rankCell.GetComponent<RankScore>().updateCell(rankInfo, 3);
    }

    //进入比赛
    void clkEnterGame(uint roomID)
    {
        // Inside a scene, the current game is left through both the server request and the local
        // controller before entry to the new room is requested.
        if (SceneManager.instance.isInScene())
        {
            SceneManager.instance.reqLeaveGame();
            GameController.Instance.Leave();
        }
        SceneManager.instance.reqEnterGame(roomID);
        RoomInfoWin.instance.showPanel(false);
    }
}
