/*
 * Shows the ticket leaderboard in a vertical scroll view. Start requests the list from the rank
 * manager, whose ticket-rank event calls updateRankUI while this object is enabled. updateRankUI
 * reuses a growing pool of row objects under the grid and writes each entry into the row's UICell
 * for the child RankCell to redraw. It then hides leftover rows and resets the scroll position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TicketRank : MonoBehaviour
{
    private static TicketRank instance;

    public UIQWGrid grid;

    public GameObject rankCellPrefab;

    public UILabel rankLabel;

    private List<GameObject> _rankCellList = new List<GameObject>();

    private UIQWScrollView _scrollView;

    public static TicketRank Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
        if (grid != null)
        {
            // Hands the grid its cell prefab. This is skipped when no grid is assigned.
            grid.cellObejct = rankCellPrefab;
        }

        _scrollView = transform.Find("Scroll View").GetComponent<UIQWScrollView>();
        // Locks scrolling to the vertical axis.
        _scrollView.movement = UIScrollView.Movement.Vertical;
    }

    void OnEnable()
    {
        // This subscribes on every enable; OnDisable removes the handler again.
        Singleton<RankManager>.instance.OnTicketRankChanged += updateRankUI;
    }

    void OnDisable()
    {
        // Pairs with OnEnable, so a disabled list ignores updates and handlers do not pile up
        // across enable cycles.
        Singleton<RankManager>.instance.OnTicketRankChanged -= updateRankUI;
    }

    void Start()
    {
        // Start runs once per object, so the list is requested only on the first enable. Later
        // updates arrive only through the event.
        Singleton<RankManager>.instance.reqTicketRankRequest();
    }

    private void setUserRankLabel(int rank)
    {
        // A rank of 0 is shown as a localized text instead of a number.
        if (rank == 0)
        {
            rankLabel.text = LanguageMgr.getValue(130171);
        }
        else
        {
            rankLabel.text = rank.ToString();
        }
    }

    public void updateRankUI(List<FishStructs.NewRankInfoVip> rankList, int userRank)
    {

        setUserRankLabel(userRank);

        int rankLen = rankList.Count;
        int cellCount = _rankCellList.Count;
        int index = 0;

        for (index = 0; index < rankLen; ++index)
        {
            UICell cell = null;
            GameObject rankCell = null;
            // Reuses the pooled row at each index and creates new ones past the pool's end. With
            // 10 entries and 6 pooled rows, 6 are reused and 4 are added.
            if (index < cellCount)
            {
                rankCell = _rankCellList[index];
                _rankCellList[index].SetActive(true);
            }
            else
            {
                rankCell = NGUITools.AddChild(grid.gameObject);
                rankCell.name = "rank" + index;
                rankCell.transform.localPosition = Vector3.zero;
                _rankCellList.Add(rankCell);
            }

            cell = rankCell.GetComponent<UICell>();
            if (cell == null)
            {
                cell = rankCell.AddComponent<UICell>();
            }

            // Builds a new record from the entry's five fields before handing it to the cell.
            FishStructs.NewRankInfoVip data = new FishStructs.NewRankInfoVip();
            {
                data.nick = rankList[index].nick;
                data.rank = rankList[index].rank;
                data.score = rankList[index].score;
                data.uin = rankList[index].uin;
                data.vip = rankList[index].vip;
            }

            cell.data = data;
            cell.theGrid = grid;

            // initData is called only after cell.data and theGrid have been set.
            RankCell rc = rankCell.GetComponentInChildren<RankCell>();
            if (rc != null)
            {
                rc.initData();
            }
        }

        grid.Reposition();

        // index equals the list length here, so the rows from there up to the old pool size are
        // hidden.
        for (; index < cellCount; ++index)
        {
            _rankCellList[index].SetActive(false);
        }

        // Moves the view back to its start after the content changed.
        _scrollView.ResetPosition();
        _scrollView.delayShow();
    }
}
