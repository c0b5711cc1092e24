/*
 * Shows the full ranking for the room held by RoomInfoWin. Each enable requests all ranks for
 * RoomInfoWin.instance.roomData and hides the time label. updateRankUI, subscribed to
 * RoomManager.OnRankChanged, then shows the start time and fills a pool of RoomRankCell rows that
 * only grows.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rank : MonoBehaviour
{
    public static Rank instance;

    public GameObject grid;               //定义排名表对象   

    public GameObject rankCellPrefab;     //定义pb    

    public UILabel rankTimeLabel;
    /// <summary>
    /// Rows created so far, kept across updates and reused by index.
    /// </summary>
    private List<GameObject> rankCellList = new List<GameObject>();

    void Start()
    {
        RoomManager.instance.OnRankChanged += updateRankUI;
    }

    void OnEnable()
    {
        RoomManager.instance.reqAllRankRequest((int)RoomInfoWin.instance.roomData.room_id);
        rankTimeLabel.gameObject.SetActive(false);
    }

	//更新排名表
    public void updateRankUI(List<FishStructs.RankInfo> rankList)
    {
        rankTimeLabel.gameObject.SetActive(true);
        int showCell = rankCellList.Count;
        int needCellCount = rankList.Count;

        // An empty list shows a fixed language-table text instead of a time.
        if (needCellCount == 0)
        {
            rankTimeLabel.text = LanguageMgr.getValue(130120);
        }
        else
        {
            // begin_time needs at least 14 digits: characters 0-3 year, 4-5 month, 6-7 day, 8-9
            // hour, 10-11 minute, 12-13 second. A shorter string makes Substring throw.
            string time = rankList[0].begin_time;
            string year = time.Substring(0, 4);
            string month = time.Substring(4, 2);
            string day = time.Substring(6, 2);
            string hour = time.Substring(8, 2);
            string minute = time.Substring(10, 2);
            string second = time.Substring(12, 2);
            rankTimeLabel.text = LanguageMgr.getValue(130121) + year + LanguageMgr.getValue(130122) + month + LanguageMgr.getValue(130123) 
                + day + LanguageMgr.getValue(130124) + hour + ":" + minute + ":" + second + LanguageMgr.getValue(130125);
        }   

        int i;
        for (i = 0; i < rankList.Count; i++)
        {
            // Existing rows are reactivated; missing ones are created under grid and added to the
            // pool.
            if (i < showCell)
            {
                rankCellList[i].SetActive(true);
                
            }
            else
            {
                GameObject cell = NGUITools.AddChild(grid, rankCellPrefab);
                cell.name = "rank" + i;
                rankCellList.Add(cell);
            }
            rankCellList[i].GetComponent<RoomRankCell>().updateCell(rankList[i], 3);

            grid.GetComponent<UIGrid>().Reposition();
        }
        // Rows beyond the list are hidden. Example: with 4 pooled rows and 2 entries, rows 0-1 are
        // filled and rows 2-3 hidden.
        for (int j = rankCellList.Count, k = i; k < j; k++)
        {
            rankCellList[k].SetActive(false);
        }

    }

}
