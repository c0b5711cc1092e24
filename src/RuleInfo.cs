/*
 * Builds a room's reward and rule panel. OnEnable passes RoomInfoWin.instance.roomData to
 * setRuleLabel, which replaces the grid rows with one prefab cell per RewardData from DataManager,
 * then writes the room's rule text below them. Each cell shows an optional item name, up to three
 * icon slots filled in the order ticket, gold, diamond, and a rank label.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuleInfo : MonoBehaviour
{
    public UILabel label;
	public GameObject prefabCell;
	public GameObject grid;
	
	void OnEnable()
	{
		setRuleLabel(RoomInfoWin.instance.roomData);
	}
	
	public void setRuleLabel(FishStructs.RoomListData roomData)
	{
		List<RewardData> reward = Singleton<DataManager>.instance.getRewardByRoomID((int)roomData.room_id);
		string item = string.Empty;
		string ticket = string.Empty;
		string gold = string.Empty;
		
        // Rows left from a previous room are destroyed, except the child named Label2.
        foreach (Transform child in grid.transform)
	    {
			if (child.gameObject.name != "Label2")
			{
				Destroy(child.gameObject);
			}
	    }		
		
		int num = reward.Count;
		for(int i = 0; i < num; ++i)
		{
			item = string.Empty;
			ticket = string.Empty;
			gold = string.Empty;
			
			GameObject obj = NGUITools.AddChild(grid, prefabCell);
			obj.name = "cell" + i;
			UILabel itemLabel = obj.transform.Find("HuafeikaLabel").GetComponent<UILabel>();
			UILabel rankLabel = obj.transform.Find("RankLabel").GetComponent<UILabel>();
			
			GameObject reward1 = obj.transform.Find("Reward1").gameObject;
			GameObject reward2 = obj.transform.Find("Reward2").gameObject;
			GameObject reward3 = obj.transform.Find("Reward3").gameObject;
			
			// rewardCount is the next slot number, starting at 1. An item uses its own label yet
			// still advances the count. With an item, tickets and gold, the tickets land in slot 2
			// and gold in slot 3, slot 1 keeps its prefab state, and a diamond finds no slot.
			int rewardCount = 1;
			
			RewardData rewardData = reward[i];
			// The string "0" marks no item. Otherwise the text before the first colon is parsed as
			// the item ID, e.g. "1005:2" gives 1005; int.Parse throws if that part is not numeric.
			if (rewardData.items[0] != "0")
			{
				string[] itemString = rewardData.items[0].Split(':');
				int itemID = int.Parse(itemString[0]);
				ItemData itemData = Singleton<DataManager>.instance.getItem((uint)itemID);
				item = itemData.name;
				
				itemLabel.gameObject.SetActive(true);
				itemLabel.text = item;
				++rewardCount;
			}
			if (rewardData.ticket > 0)
			{
				ticket = HallWindow.setNumberFormat(rewardData.ticket);
				
				if (rewardCount == 1)
				{
					reward1.SetActive(true);
					reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "奖券";
					reward1.transform.Find("Label").GetComponent<UILabel>().text = ticket;
				}
				else if (rewardCount == 2)
				{
					reward2.SetActive(true);
					reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "奖券";
					reward2.transform.Find("Label").GetComponent<UILabel>().text = ticket;
				}
				else if (rewardCount == 3)
				{
					reward3.SetActive(true);
					reward3.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "奖券";
					reward3.transform.Find("Label").GetComponent<UILabel>().text = ticket;
				}
				++rewardCount;
			}
			if (rewardData.gold > 0)
			{
				gold = HallWindow.setNumberFormat(rewardData.gold);
				
				if (rewardCount == 1)
				{
					reward1.SetActive(true);
					reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "金币";
					reward1.transform.Find("Label").GetComponent<UILabel>().text = gold;
				}
				else if (rewardCount == 2)
				{
					reward2.SetActive(true);
					reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "金币";
					reward2.transform.Find("Label").GetComponent<UILabel>().text = gold;
				}
				else if (rewardCount == 3)
				{
					reward3.SetActive(true);
					reward3.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "金币";
					reward3.transform.Find("Label").GetComponent<UILabel>().text = gold;
				}
				++rewardCount;
			}
			
			if (rewardData.diamond > 0)
			{
				string diamond = HallWindow.setNumberFormat(rewardData.diamond);
				
				if (rewardCount == 1)
				{
					reward1.SetActive(true);
					reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "钻石";
					reward1.transform.Find("Label").GetComponent<UILabel>().text = diamond;
				}
				else if (rewardCount == 2)
				{
					reward2.SetActive(true);
					reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "钻石";
					reward2.transform.Find("Label").GetComponent<UILabel>().text = diamond;
				}
				else if (rewardCount == 3)
				{
					reward3.SetActive(true);
					reward3.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "钻石";
					reward3.transform.Find("Label").GetComponent<UILabel>().text = diamond;
				}
				++rewardCount;
			}
			
			// Equal bounds give a single rank, e.g. [3, 3] prints 3 between the two localized
			// pieces. Otherwise an upper bound of -1 selects text 130098 on its own, and any other
			// pair prints a range such as 1-10.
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
		
		RoomData info = Singleton<DataManager>.instance.getRoom((int)roomData.room_id);
        label.text = info.roomRule;
		// The rule label's local y is the grid's local y minus 40 per reward row, e.g. three rows
		// put it 120 lower; z is forced to 0.
		float localY = grid.transform.localPosition.y - (int)(reward.Count*40);
		label.transform.localPosition = new Vector3(label.transform.localPosition.x, localY,0);
	}
}
