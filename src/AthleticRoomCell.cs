/*
 * Displays one room entry in the room list and opens that room's details when clicked.
 * updateRoomUI stores the room, sets its title and background sprites, formats its opening times
 * and fills two reward slots from the room's first reward entry. The click handler then passes the
 * stored room to AthleticPanel, setting the panel's roomData before showing the info view.
 */
using UnityEngine;
using System.Collections.Generic;

public class AthleticRoomCell : MonoBehaviour
{
    private UILabel _timeLabel;
    private UISprite _roomTitleSprite;
    private GameObject reward1;
    private GameObject reward2;
    private RoomData _roomData;
    void Awake()
    {
        _timeLabel = transform.Find("TimeLabel").GetComponent<UILabel>();
        _roomTitleSprite = transform.Find("TitleSprite").GetComponent<UISprite>();
        reward1 = transform.Find("Reward1").gameObject;
        reward2 = transform.Find("Reward2").gameObject;
        // The handler reads _roomData at click time, so it sees whatever updateRoomUI stored last.
        UIEventListener.Get(this.gameObject).onClick = delegate (GameObject go) { onRoomClick(_roomData); };
    }

    void Start()
    {

    }

    public void updateRoomUI(RoomData roomData)
    {
        _roomData = roomData;
        _roomTitleSprite.spriteName = roomData.roomID.ToString();
        _timeLabel.text = timeFormat(roomData.openTime);
        UISprite sprite = this.gameObject.GetComponent<UISprite>();

        if (sprite != null)
        {
            // One room ID uses the second background sprite, and every other room uses the first.
            if(_roomData.roomID== 16797698)
            {
                sprite.spriteName = "Room_FishingPeople02";
            }
            else
            {
                sprite.spriteName = "Room_FishingPeople01";
            }
            ;
        }
        setRewardLabel();
    }

    /// <summary>
    /// 将"2020-2350"格式化为"20:20-23:50"
    /// </summary>
    /// <param name="openTime"></param>
    /// <returns></returns>
    private string timeFormat(string openTime)
    {
        string result = string.Empty;
        // ';' separates time windows and '-' separates start from end; each time is HHMM with at
        // least four characters, or Substring throws. "1000-1200;2000-2200" gives
        // "10:00-12:0020:00-22:00", with the windows joined directly. A window with no end, such
        // as "1000", gives "10:00-".
        string[] openTimeList = openTime.Split(';');
        for (int i = 0; i < openTimeList.Length; i++)
        {
            string[] time = openTimeList[i].Split('-');
            string Hour = time[0].Substring(0, 2) + ":";
            string Minute = time[0].Substring(2, 2) + "-";
            result += Hour + Minute;
            if (time.Length > 1)
            {
                Hour = time[1].Substring(0, 2) + ":";
                Minute = time[1].Substring(2, 2);
                result += Hour + Minute;
            }

        }
        return result;
    }


    private void setRewardLabel()
    {
        reward1.SetActive(false);
        reward2.SetActive(false);
        // Only the room's first reward entry is shown; an empty list leaves both slots hidden.
        List<RewardData> rewardList = Singleton<DataManager>.instance.getRewardByRoomID(_roomData.roomID);
        if (rewardList.Count > 0)
        {
            // num is the next free slot, 1 or 2; any amount found after both slots are taken is
            // not shown.
            int num = 1;
            ItemData itemData = null;
            RewardData rewardData = rewardList[0];
            // The first ':' field of items[0] is parsed as the item ID, and int.Parse throws on
            // non-numeric text. A non-zero ID fills slot 1 with the item's name.
            string[] items = rewardData.items[0].Split(':');
            int props = int.Parse(items[0]);
            if (props != 0)
            {
                itemData = Singleton<DataManager>.instance.getItem((uint)props);
                reward1.SetActive(true);
                reward1.transform.Find("Label").GetComponent<UILabel>().text = itemData.name;
                num++;
            }
            // Tickets, gold and diamonds fill the slots in that order. With no item, 100 tickets
            // and 5000 gold, slot 1 shows tickets, slot 2 shows gold, and diamonds are skipped.
            if (rewardData.ticket > 0)
            {
                // Amounts are shown through HallWindow.setNumberFormat.
                string ticket = HallWindow.setNumberFormat(rewardData.ticket);
                if (num == 1)
                {
                    reward1.SetActive(true);
                    reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Lottery";
                    reward1.transform.Find("Label").GetComponent<UILabel>().text = ticket;
                }
                else if (num == 2)
                {
                    reward2.SetActive(true);
                    reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Lottery";
                    reward2.transform.Find("Label").GetComponent<UILabel>().text = ticket;
                }
                num++;
            }
			if (rewardData.gold > 0)
            {
				string gold = HallWindow.setNumberFormat(rewardData.gold);
                if (num == 1)
                {
                    reward1.SetActive(true);
                    reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Gold";
                    reward1.transform.Find("Label").GetComponent<UILabel>().text = gold;

                }
                else if (num == 2)
                {
                    reward2.SetActive(true);
                    reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Gold";
                    reward2.transform.Find("Label").GetComponent<UILabel>().text = gold;

                }
                num++;
            }
			if (rewardData.diamond > 0) {
				string diamond = HallWindow.setNumberFormat (rewardData.diamond);
				if (num == 1) {
					reward1.SetActive (true);
					reward1.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "Icon_Diamond";
					reward1.transform.Find ("Label").GetComponent<UILabel> ().text = diamond;
				} else if (num == 2) {
					reward2.SetActive (true);
					reward2.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "Icon_Diamond";
					reward2.transform.Find ("Label").GetComponent<UILabel> ().text = diamond;
				}
				num++;
			}
        }
    }

    private void onRoomClick(RoomData roomData)
    {
        // roomData must be set before showRoomInfo, because the panel's rank tabs and the rank
        // view's enter button read it.
        AthleticPanel.instance.roomData = roomData;
        AthleticPanel.instance.showRoomInfo(roomData);
    }
}
