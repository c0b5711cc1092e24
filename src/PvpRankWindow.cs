/*
 * Ranking popup for a PvP room. Rank cells are pooled in rankCellList: onRecieveRank reuses the
 * existing cells, instantiates more from the rankCell prefab when the list is longer, and hides
 * any surplus. The refresh button requests rank and info for the room stored on GameInfoWin, then
 * stays disabled while Update shows a 3-second countdown on it. Clicking the mask closes the
 * window, and OnDisable hides every cell so that reopening does not show old rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class PvpRankWindow : MonoBehaviour {

    public GameObject rankCell;

    List<GameObject> rankCellList = new List<GameObject>();

    GameObject mask;
    GameObject Bg;
    GameObject _grid;

    UILabel _playerRankLabel;
    GameObject _btnRefreshRank;
    UILabel _refreshLabel;

    float _time;
    long _startTime;
    int _leftTime;
    bool _isCoundownStop = true;

    const float COUNT_TIME = 3f;
    StringBuilder strLabel = new StringBuilder();

    void Awake()
    {
        _playerRankLabel = transform.Find("PlayerRankLabel").GetComponent<UILabel>();
        mask = transform.Find("mask").gameObject;
        Bg = transform.Find("Bg").gameObject;
        // Sizes the colliders that receive clicks: 908 by 580 on the background, and a new 1280 by
        // 720 collider added to the mask.
        Bg.GetComponent<BoxCollider>().size = new Vector3(908, 580, 0);
        mask.AddComponent<BoxCollider>();
        mask.GetComponent<BoxCollider>().size = new Vector3(1280, 720, 0);
        _grid = transform.Find("Scroll View/Grid").gameObject;
        _btnRefreshRank = transform.Find("RefreshButton").gameObject;
        _refreshLabel = transform.Find("RefreshButton/Label").GetComponent<UILabel>();

        UIEventListener.Get(mask).onClick = delegate(GameObject go)
        {
            gameObject.SetActive(false);
        };

        UIEventListener.Get(_btnRefreshRank).onClick = delegate(GameObject go)
        {
            _onRefreshClick();
        };
    }

    void Start()
    {
        Singleton<PvpManager>.instance.OnPvpRank += onRecieveRank;

        EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_DISCONNECT, onDisconnect, 0);
    }

    void Update()
    {
        if (!_isCoundownStop)
        {
            _time = QwHelp.getTimeByTicket(System.DateTime.Now.Ticks - _startTime);
            if (_time < COUNT_TIME)
            {
                strLabel.Length = 0;
                strLabel.Append("(");
                // Shows the whole seconds left, rounded up: 0.4 s elapsed gives (3) and 2.1 s
                // gives (1).
                strLabel.Append(Math.Ceiling(COUNT_TIME - _time));
                strLabel.Append(")");
                setButtonLabel(strLabel.ToString());
            }
            else
            {
                // Once COUNT_TIME has passed, the label goes back to its localized text and the
                // button is enabled again.
                setButtonLabel(LanguageMgr.getValue(150019));
                _buttonStatus(true);
                _isCoundownStop = true;
            }
        }
    }

    void onDisconnect(int id, object parm)
    {

    }

    void OnDestroy()
    {
        Singleton<PvpManager>.instance.OnPvpRank -= onRecieveRank;
    }

    /// <summary>
    /// Hides the cells and the player label so that old results stay hidden until new ones arrive.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < rankCellList.Count; i++)
        {
            rankCellList[i].SetActive(false);
        }
        _playerRankLabel.gameObject.SetActive(false);
    }

    void onRecieveRank(List<FishStructs.NewRankInfoVip> rankList)
    {
        int i = 0;
        int rankCount = rankList.Count;
        int rankCellCount = rankCellList.Count;
        for (; i < rankCount; i++)
        {
            // Existing cells are reused. When the pool runs out, a new cell is created under the
            // grid, named rank plus its index, and added to the pool.
            if (i < rankCellCount)
            {
                rankCellList[i].SetActive(true);
                rankCellList[i].GetComponent<RankCell>().updateCell(rankList[i], 3);
            }
            else
            {
                GameObject rankCellObj = NGUITools.AddChild(_grid, rankCell);
                rankCellObj.name = ("rank" + i);
                rankCellList.Add(rankCellObj);
                rankCellObj.GetComponent<RankCell>().updateCell(rankList[i], 3);
            }
            // The grid is repositioned after each row so that new cells are laid out.
            _grid.GetComponent<UIGrid>().Reposition();
        }
        // Here i equals rankCount, so the cells past the received count are hidden.
        for (int j = i; j < rankCellCount; j++)
        {
            rankCellList[j].SetActive(false);
        }

        if (_playerRankLabel == null)
        {
            _playerRankLabel = transform.Find("PlayerRankLabel").GetComponent<UILabel>();
        }
        _playerRankLabel.gameObject.SetActive(true);
        // The player's rank comes from GameInfoWin, not from the list. A positive rank is wrapped
        // in yellow colour markup, and 0 shows a localized no-rank text.
        if (GameInfoWin.instance.rank > 0)
        {
            _playerRankLabel.text = LanguageMgr.getValue(130450) + "[ffff00]" + GameInfoWin.instance.rank +"[-]";
        }
        else
        {
            _playerRankLabel.text = LanguageMgr.getValue(130451);
        }

    }

    /// <summary>
    /// Unlike onRecieveRank, this never creates cells, so rankCellList must already hold at least
    /// rankList.Count entries.
    /// </summary>
    public void setRankShow(List<FishStructs.NewRankInfoVip> rankList, int playerRank)
    {
        for (int i = 0; i < rankList.Count; i++)
        {
            rankCellList[i].SetActive(true);
            RankCell script = rankCellList[i].GetComponent<RankCell>();
            if (script != null)
            {
                script.updateCell(rankList[i], 3);
            }
            else
            {
                Debug.LogError("Can not get script RankCell (PvpRank)");
            }
            
        }
        for (int i = rankList.Count; i < rankCellList.Count; i++)
        {
            rankCellList[i].SetActive(false);
        }
        if (_playerRankLabel == null)
        {
            _playerRankLabel = transform.Find("PlayerRankLabel").GetComponent<UILabel>();
        }
        _playerRankLabel.gameObject.SetActive(true);
        if (playerRank > 0)
        {
            _playerRankLabel.text = LanguageMgr.getValue(130450) + "[ffff00]" + playerRank + "[-]";
        }
        else
        {
            _playerRankLabel.text = LanguageMgr.getValue(130451);
        }
        
    }

    void _onRefreshClick()
    {
        // The countdown starts before the requests go out, and the button stays disabled until
        // Update ends the countdown.
        _isCoundownStop = false;
        _startTime = System.DateTime.Now.Ticks;
        uint roomId = GameInfoWin.instance.RoomId;
        Singleton<PvpManager>.instance.requestPvpRank(roomId);
        Singleton<PvpManager>.instance.requestPvpInfo(roomId);
        _buttonStatus(false);
    }

    void setButtonLabel(string info)
    {
        _refreshLabel.text = info;
    }

    void _buttonStatus(bool enabled)
    {
        QwHelp.SetButtonEnable(_btnRefreshRank, enabled);
    }
}
