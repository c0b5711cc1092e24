/*
 * Shows one table in a room list with four seats. Each seat has a join button and a player block,
 * and an occupied seat shows the player's name and coins instead of its button. Each time the
 * object is enabled, init reads a TableCellData from the UICell on this object or a parent and
 * redraws. Disabling resets all seats to empty. A join click sends TablePanel's room ID, this
 * table's ID and the seat number to the room manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableCell : MonoBehaviour
{

    private GameObject _btnEnter1;
    private GameObject _btnEnter2;
    private GameObject _btnEnter3;
    private GameObject _btnEnter4;

    private GameObject _playerInfo1;
    private GameObject _playerInfo2;
    private GameObject _playerInfo3;
    private GameObject _playerInfo4;

    private UILabel _tableName;

    private ushort _tableId;

    void Awake()
    {
        // Expects children named Player1 to Player4, each with BtnJoin and PlayerName. If one is
        // missing, Find returns null and these lines throw.
        _btnEnter1 = transform.Find("Player1/BtnJoin").gameObject;
        _btnEnter2 = transform.Find("Player2/BtnJoin").gameObject;
        _btnEnter3 = transform.Find("Player3/BtnJoin").gameObject;
        _btnEnter4 = transform.Find("Player4/BtnJoin").gameObject;

        _playerInfo1 = transform.Find("Player1/PlayerName").gameObject;
        _playerInfo2 = transform.Find("Player2/PlayerName").gameObject;
        _playerInfo3 = transform.Find("Player3/PlayerName").gameObject;
        _playerInfo4 = transform.Find("Player4/PlayerName").gameObject;

        _tableName = transform.Find("TableName").GetComponent<UILabel>();

        // Each button carries a fixed seat number from 1 to 4, matching the seatId cases in
        // updateShow.
        UIEventListener.Get(_btnEnter1).onClick = delegate(GameObject go) { _clickEnter(1); };
        UIEventListener.Get(_btnEnter2).onClick = delegate(GameObject go) { _clickEnter(2); };
        UIEventListener.Get(_btnEnter3).onClick = delegate(GameObject go) { _clickEnter(3); };
        UIEventListener.Get(_btnEnter4).onClick = delegate(GameObject go) { _clickEnter(4); };
    }



    void OnDisable()
    {
        clearTable();
    }

    void OnEnable()
    {
        init();
    }


    public void init()
    {
        // Returns without drawing when no UICell is found or its data is not a TableCellData,
        // which leaves the seats unchanged.
        UICell cell = this.transform.GetComponentInParent<UICell>();
        if (cell == null)
        {
            return;
        }

        TableCellData data = cell.data as TableCellData;
        if (data == null)
        {
            return;
        }

        updateShow(data.tableIndex, data.tableId, data.playerList);
    }

    private void updateShow(int roomIndex, ushort tableId,List<FishStructs.PlayerInfo> playerList)
    {
        // Starts with every seat empty, so a seat a player has left shows its join button again.
        clearTable();

        _tableId = tableId;
        // The visible name comes from the table index, not tableId, followed by a localized text.
        // Index 3 shows "3" and then that text.
        _tableName.text = roomIndex+LanguageMgr.getValue(130391);
        // playerList must be filled. TableCellData starts with it set to null, and Count would
        // throw.
        int playerLen = playerList.Count; 


        for (int i = 0; i < playerLen; i++)
        {

            // Only seat IDs 1 to 4 are drawn, and any other seatId is skipped. If two players have
            // the same seat, the later one is shown.
            switch (playerList[i].seatId)
            {
                case 1:
                    _btnEnter1.SetActive(false);
                    _playerInfo1.SetActive(true);
                    _playerInfo1.transform.Find("NameLabel").GetComponent<UILabel>().text = playerList[i].nick;
                    _playerInfo1.transform.Find("GoldLabel").GetComponent<UILabel>().text = playerList[i].coin.ToString();
                    break;
                case 2:
                    _btnEnter2.SetActive(false);
                    _playerInfo2.SetActive(true);

                    _playerInfo2.transform.Find("NameLabel").GetComponent<UILabel>().text = playerList[i].nick;
                    _playerInfo2.transform.Find("GoldLabel").GetComponent<UILabel>().text = playerList[i].coin.ToString();
                    break;
                case 3:
                    _btnEnter3.SetActive(false);
                    _playerInfo3.SetActive(true);

                    _playerInfo3.transform.Find("NameLabel").GetComponent<UILabel>().text = playerList[i].nick;
                    _playerInfo3.transform.Find("GoldLabel").GetComponent<UILabel>().text = playerList[i].coin.ToString();
                    break;
                case 4:
                    _btnEnter4.SetActive(false);
                    _playerInfo4.SetActive(true);

                    _playerInfo4.transform.Find("NameLabel").GetComponent<UILabel>().text = playerList[i].nick;
                    _playerInfo4.transform.Find("GoldLabel").GetComponent<UILabel>().text = playerList[i].coin.ToString();
                    break;
                default:
                    break;
            }
        }
    }

    private void _setTablename()
    {
        _tableName.text = _tableId + LanguageMgr.getValue(130391);
    }


    /// <summary>
    /// Puts all four seats in the empty state, with join buttons shown and player blocks hidden.
    /// </summary>
    public void clearTable()
    {
        _btnEnter1.SetActive(true);
        _btnEnter2.SetActive(true);
        _btnEnter3.SetActive(true);
        _btnEnter4.SetActive(true);

        _playerInfo1.SetActive(false);
        _playerInfo2.SetActive(false);
        _playerInfo3.SetActive(false);
        _playerInfo4.SetActive(false);
    }

    private void _clickEnter(ushort seatId)
    {
        // The room ID is read from TablePanel.instance at click time, so that panel must exist
        // when a seat is clicked.
        Singleton<RoomManager>.instance.reqJoinGame(TablePanel.instance.RoomId, _tableId, seatId);
    }

    /// <summary>
    /// Handed to the cell through UICell.data. tableIndex becomes the visible name, and tableId is
    /// sent with a join request.
    /// </summary>
    public class TableCellData
    {
        public int tableIndex;
        public ushort tableId;
        public List<FishStructs.PlayerInfo> playerList;

        public TableCellData()
        {
            tableIndex = 0;
            tableId = 0;
            playerList = null;
        }
    }
}
