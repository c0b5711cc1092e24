using UnityEngine;
using System.Collections.Generic;
using FishStructs;

/// <summary>
/// The tables of one room with their seated players; a free seat in a TableCell asks to sit down
/// in RoomId. The tables come with the room's table list reply (110305).
/// </summary>
public class TablePanel : MonoBehaviour
{
    public static TablePanel instance;

    public GameObject tableCellPrefab;

    public uint RoomId { get; set; }

    private GameObject _window;
    private GameObject _closeButton;
    private UIQWGrid _grid;
    private UIQWScrollView _scrollView;
    private List<GameObject> _tableCellList = new List<GameObject>();

    void Awake()
    {
        instance = this;

        _window = transform.Find("Window").gameObject;
        _closeButton = transform.Find("Window/BtnClose").gameObject;
        _grid = transform.Find("Window/Scroll View/Grid").GetComponent<UIQWGrid>();
        // The grid builds its cells from this prefab, so it has to be set before any Reposition.
        _grid.cellObejct = tableCellPrefab;
        _scrollView = transform.Find("Window/Scroll View").GetComponent<UIQWScrollView>();

        UIEventListener.Get(_closeButton).onClick = delegate(GameObject go) { Show(false); };
    }

    void Start()
    {
        // RoomManager only opens the panel on this reply; the tables in it are read here.
        MessageManager.register(110305, _recTableList);
    }

    void OnDestroy()
    {
        MessageManager.unregister(110305, _recTableList);
    }

    public void Show(bool visible)
    {
        _window.GetComponent<ShowAnimation>().Show(visible);
        if (!visible)
        {
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
    }

    /// <summary>
    /// Asks the server again for the tables, after a seat was refused.
    /// </summary>
    public void requestTableInfo()
    {
        protoTableListRequest req = new protoTableListRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    void _recTableList(int id, byte[] buff)
    {
        RoomTableRespone msg = new RoomTableRespone(buff);
        updateTableUI(msg.table);
    }

    /// <summary>
    /// One cell per table in the order the server sent them, numbered from 1; cells are reused by
    /// index and the ones beyond the list are hidden.
    /// </summary>
    private void updateTableUI(Dictionary<ushort, List<PlayerInfo>> tables)
    {
        int cellCount = _tableCellList.Count;
        int index = 0;
        foreach (KeyValuePair<ushort, List<PlayerInfo>> table in tables)
        {
            GameObject go = null;
            if (index < cellCount)
            {
                go = _tableCellList[index];
                go.SetActive(true);
            }
            else
            {
                go = NGUITools.AddChild(_grid.gameObject);
                go.name = "table" + index;
                go.transform.localPosition = Vector3.zero;
                _tableCellList.Add(go);
            }

            UICell cell = go.GetComponent<UICell>();
            if (cell == null)
            {
                cell = go.AddComponent<UICell>();
            }

            TableCell.TableCellData data = new TableCell.TableCellData();
            data.tableIndex = index + 1;
            data.tableId = table.Key;
            data.playerList = table.Value;
            cell.data = data;
            cell.theGrid = _grid;

            TableCell tableCell = go.GetComponentInChildren<TableCell>();
            if (tableCell != null)
            {
                tableCell.init();
            }
            ++index;
        }

        _grid.Reposition();

        for (; index < cellCount; ++index)
        {
            _tableCellList[index].SetActive(false);
        }

        _scrollView.ResetPosition();
        _scrollView.delayShow();
    }
}
