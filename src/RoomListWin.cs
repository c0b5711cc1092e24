/*
 * Fills the challenge room list grid from the room list and shows the hall's challenge area name.
 * The ChallengeRoomCell objects stay in the grid and are reused by index across updates. After
 * each update, ChallengeRoomPanel.refreshRoomInfo pushes the selected cell's new data into the
 * open info window.
 */
using UnityEngine;
using System.Collections.Generic;

//逐鹿房间列表
public class RoomListWin : MonoBehaviour
{
    public delegate void OnRoomListChangedEvent(int gold);  //定义房间列表改变事件代理

    public static RoomListWin instance;

    public GameObject grid;                         //定义逐鹿房间列表网格对象

    public GameObject roomCellPrefab;               //定义逐鹿房间列表条目对象

    public UILabel areaNameLabel;

    void Awake()
    {
        instance = this;
    }

    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    //更新房间列表
    public void updateRoomList(List<FishStructs.RoomListData> roomList)
    {
        FishStructs.AreaInfo areaInfo = HallManager.instance.challengeArea;
        // name is this component's Object name, so this renames the list's GameObject as well as
        // setting the label.
        name = areaInfo.area_name;
        areaNameLabel.text = name;

        int count = roomList.Count;
        // Cells are built when the grid is empty; later updates reuse them by index, add the
        // cells a longer list needs and hide the children a shorter list leaves unused.
        if (grid.transform.childCount == 0)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject cell = NGUITools.AddChild(grid, roomCellPrefab);
                cell.name = "Room" + i;
                cell.GetComponent<ChallengeRoomCell>().updateCell(roomList[i]);
            }

            grid.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            int childCount = grid.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                // Example: with 3 children and 5 rooms, children 0-2 are reused and two cells are
                // added; with 5 children and 3 rooms, children 0-2 are reused and 3-4 are hidden
                // by the next loop.
                GameObject cell = i < childCount ? grid.transform.GetChild(i).gameObject : NGUITools.AddChild(grid, roomCellPrefab);
                cell.name = "Room" + i;
                cell.SetActive(true);
                cell.GetComponent<ChallengeRoomCell>().updateCell(roomList[i]);

            }
            // Uses the child count taken before adding, so newly added cells are not touched.
            for (int i = count; i < childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            grid.GetComponent<UIGrid>().Reposition();
        }

        // Runs after the cells are updated, so the selected cell already holds the new data.
        ChallengeRoomPanel.instance.refreshRoomInfo();
    }
}
