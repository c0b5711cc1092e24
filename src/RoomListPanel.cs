using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The room list of the current area ("SubWindow/NormalRoomPanel"): one RoomUI tile per room that
/// RoomManager holds for the area. A tile click enters through TableWindow.
/// </summary>
public class RoomListPanel : MonoBehaviour
{
    public static RoomListPanel instance;

    public GameObject roomCellPrefab;

    private UIGrid _grid;
    private List<GameObject> _roomCellList = new List<GameObject>();

    void Awake()
    {
        instance = this;
        _grid = transform.Find("Grid").GetComponent<UIGrid>();
    }

    public void Show(bool bShow)
    {
        gameObject.GetComponent<ShowAnimation>().Show(bShow);
        if (bShow)
        {
            updateRoomListUI();
        }
    }

    /// <summary>
    /// Tiles are reused by index; tiles beyond the list are hidden. An area with no list yet
    /// leaves the tiles as they are.
    /// </summary>
    public void updateRoomListUI()
    {
        List<FishStructs.RoomListData> roomList;
        if (!Singleton<RoomManager>.instance.dicRoom.TryGetValue(Singleton<HallManager>.instance.curArea, out roomList))
        {
            return;
        }

        int count = roomList.Count;
        int cellCount = _roomCellList.Count;
        int i = 0;
        for (; i < count; ++i)
        {
            GameObject cell = null;
            if (i < cellCount)
            {
                cell = _roomCellList[i];
                cell.SetActive(true);
            }
            else
            {
                cell = NGUITools.AddChild(_grid.gameObject, roomCellPrefab);
                cell.name = "Room" + i;
                _roomCellList.Add(cell);
            }

            RoomUI roomUI = cell.GetComponent<RoomUI>();
            roomUI.UpdateShow(roomList[i]);
            // The tiles stand in one row centred on the grid, each bobbing at its own x.
            roomUI.setTweenPosition((int)((i - (count - 1) * 0.5f) * _grid.cellWidth));
        }

        for (; i < cellCount; ++i)
        {
            _roomCellList[i].SetActive(false);
        }
    }
}
