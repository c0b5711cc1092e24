/*
 * Shows the coin leaderboard in a scroll view. Start asks the rank manager for the list, and the
 * manager's gold-rank event calls updateRankUI, which fills a pool of row objects under the grid.
 * Rows are created only when a list outgrows the pool and are hidden, never destroyed, when it
 * shrinks, so the pool only grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldRank : MonoBehaviour
{
    private static GoldRank instance;

    public UIQWGrid grid;

    public GameObject rankCellPrefab;

    public UILabel rankLabel;

    private List<GameObject> _rankCellList = new List<GameObject>();

    private UIQWScrollView _scrollView;

    public static GoldRank Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
        if(grid!=null)
        {
            // Hands the grid the prefab to use for its cells. This is skipped when no grid is
            // assigned in the inspector.
            grid.cellObejct = rankCellPrefab;
        }

        _scrollView = transform.Find("Scroll View").GetComponent<UIQWScrollView>();
    }

    void OnEnable()
    {
        Singleton<RankManager>.instance.OnGoldRankChanged += updateRankUI;
    }

    void Start()
    {
        Singleton<RankManager>.instance.reqCoinRankRequest();
    }

    private void setUserRankLabel(int rank)
    {
        // A rank of 0 is shown as a localized text rather than as the digit.
        if(rank == 0)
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

        // Reuses the pooled row at each index if there is one; otherwise it adds a new child to
        // the grid and appends it. With 12 entries and 8 pooled rows, 8 are reused and 4 are
        // created.
        for (index = 0; index < rankLen; ++index)
        {
            UICell cell = null;
            GameObject rankCell = null;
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

            // Builds a new record from the entry's five fields and stores it on the row's UICell
            // along with the grid. This happens before the child RankCell's initData is called.
            FishStructs.NewRankInfoVip data = new FishStructs.NewRankInfoVip();
            {
                data.nick = rankList[index].nick;
                data.rank  = rankList[index].rank;
                data.score = rankList[index].score;
                data.uin = rankList[index].uin;
                data.vip = rankList[index].vip;
            }

            cell.data = data;
            cell.theGrid = grid;

            RankCell rc = rankCell.GetComponentInChildren<RankCell>();
            if (rc != null)
            {
                rc.initData();
            }
        }

        grid.Reposition();

        // index now equals the list length, and pooled rows past it are hidden. A list of 5 after
        // a list of 12 hides rows 5 to 11.
        for (; index < cellCount; ++index)
        {
            _rankCellList[index].SetActive(false);
        }

        // Returns the scroll view to its start after the content changed, then calls its delayed
        // show.
        _scrollView.ResetPosition();
        _scrollView.delayShow();
    }
}
