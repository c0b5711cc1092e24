/*
 * Rebuilds the reward table and rule text for one room. setRuleLabel clears the grid except for a
 * child named Label2 and adds one cell per reward entry of the room. It fills each cell's three
 * slots from the item, tickets, gold and diamonds in that order and writes a rank range label. It
 * then flags the grid for repositioning and copies the room's rule text. OnEnable scrolls the view
 * back to the top each time it is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class AthleticRuleInfo : MonoBehaviour
{
    public UILabel label;
    public GameObject rankCellPrefab;
    public GameObject grid;
    public UIScrollView scrollView;

    void OnEnable()
    {
        scrollView.ResetPosition();
    }

    public void setRuleLabel(RoomData roomData)
    {
        List<RewardData> rewardList = Singleton<DataManager>.instance.getRewardByRoomID(roomData.roomID);
        string propsText = string.Empty;
        string ticketText = string.Empty;
		string coinText = string.Empty;

        ItemData itemData;
        int props = 0;
        // Object.Destroy is deferred until the end of the frame, so old cells still exist during
        // this call; layout is therefore left to repositionNow.
        foreach (Transform item in grid.transform)
        {
            // Label2 is kept, so it survives every rebuild.
            if (item.gameObject.name != "Label2")
            {
                GameObject.Destroy(item.gameObject);
            }
        }
        // Cells follow the order of the room's reward list and are named cell0, cell1 and so on.
        for (int i = rewardList.Count, j = 0; j < i; j++)
        {
            propsText = string.Empty;
            ticketText = string.Empty;
			coinText = string.Empty;
            GameObject cell = NGUITools.AddChild(grid, rankCellPrefab);
            cell.name = "cell" + j;
            // Each cell from rankCellPrefab must have RankLabel and Reward1 to Reward3 children,
            // or Find returns null and the following call throws.
            UILabel rankLabel = cell.transform.Find("RankLabel").GetComponent<UILabel>();
            GameObject Reward1 = cell.transform.Find("Reward1").gameObject;
            GameObject Reward2 = cell.transform.Find("Reward2").gameObject;
            GameObject Reward3 = cell.transform.Find("Reward3").gameObject;
            // num is the next free slot, from 1 to 3; a fourth non-zero reward kind finds no slot
            // and is not shown.
            int num = 1;
            RewardData rewardData = rewardList[j];
            // The text "0" means no item. Otherwise the first ':' field is parsed as the item ID,
            // and int.Parse throws on non-numeric text.
            if (rewardData.items[0] != "0")
            {
                string[] items = rewardData.items[0].Split(':');
                props = int.Parse(items[0]);
                itemData = Singleton<DataManager>.instance.getItem((uint)props);
                propsText = itemData.name;
                Reward1.SetActive(true);
                Reward1.transform.Find("Label").GetComponent<UILabel>().text = propsText;
                num++;
            }
            if (rewardData.ticket > 0)
            {
                // Tickets are shown as a plain number, while gold and diamonds go through
                // HallWindow.setNumberFormat.
                ticketText = rewardData.ticket.ToString();
                if (num == 1)
                {
                    Reward1.SetActive(true);
                    Reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Lottery";
                    Reward1.transform.Find("Label").GetComponent<UILabel>().text = ticketText;
                }
                else if (num == 2)
                {
                    Reward2.SetActive(true);
                    Reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Lottery";
                    Reward2.transform.Find("Label").GetComponent<UILabel>().text = ticketText;
                }
				else if (num == 3)
				{
					Reward3.SetActive(true);
					Reward3.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Lottery";
					Reward3.transform.Find("Label").GetComponent<UILabel>().text = ticketText;
				}
                num++;
            }
			if (rewardData.gold > 0)
            {
				coinText = HallWindow.setNumberFormat(rewardData.gold);
                if (num == 1)
                {
                    Reward1.SetActive(true);
                    Reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "金币";
                    Reward1.transform.Find("Label").GetComponent<UILabel>().text = coinText;
                }
                else if (num == 2)
                {
                    Reward2.SetActive(true);
                    Reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "金币";
                    Reward2.transform.Find("Label").GetComponent<UILabel>().text = coinText;
                }
				else if (num == 3)
				{
					Reward3.SetActive(true);
					Reward3.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "金币";
					Reward3.transform.Find("Label").GetComponent<UILabel>().text = coinText;
				}
                num++;
            }
			if (rewardData.diamond > 0)
            {
				string diamondText = HallWindow.setNumberFormat(rewardData.diamond);
                if (num == 1)
                {
                    Reward1.SetActive(true);
                    Reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "钻石";
                    Reward1.transform.Find("Label").GetComponent<UILabel>().text = diamondText;
                }
                else if (num == 2)
                {
                    Reward2.SetActive(true);
                    Reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "钻石";
                    Reward2.transform.Find("Label").GetComponent<UILabel>().text = diamondText;
                }
				else if (num == 3)
				{
					Reward3.SetActive(true);
					Reward3.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "钻石";
					Reward3.transform.Find("Label").GetComponent<UILabel>().text = diamondText;
				}
                num++;
            }
            // rank holds the first and last place of the tier. {3,3} gives a language text, then
            // "3", then a second text; {4,10} puts "4-10" between the same texts. An end of -1
            // uses a separate fixed text.
            if (rewardData.rank[0] == rewardData.rank[1])
            {
                rankLabel.text = string.Format(LanguageMgr.getValue(130097) + "{0}" + LanguageMgr.getValue(130099), rewardData.rank[0]);
            }
            else if (rewardData.rank[1] == -1)
            {
                rankLabel.text = string.Format(LanguageMgr.getValue(130098));
            }
            else
            {
                rankLabel.text = string.Format(LanguageMgr.getValue(130097) + "{0}-{1}" + LanguageMgr.getValue(130099), rewardData.rank[0], rewardData.rank[1]);

            }
        }
        grid.transform.GetComponent<UIGrid>().repositionNow = true;
        // The rule text comes from the data manager's record for the room ID, not from the object
        // passed in.
        RoomData room = Singleton<DataManager>.instance.getRoom(roomData.roomID);
        label.text = room.roomRule;
    }

}
