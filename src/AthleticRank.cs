/*
 * Shows one page of ranking rows for a single rank type, plus the player's own rank. Start
 * subscribes updateRankUI to the athletic manager's rank event. Each event whose type matches
 * rankType refills the grid, reusing cell objects from earlier calls and hiding leftovers, then
 * updates the player labels. Type 0 also drives the reward button. For type 0 the shared button
 * handler claims the reward; for type 1 it enters the room noted on the panel's roomData.
 */
using UnityEngine;
using System.Collections.Generic;

public class AthleticRank : MonoBehaviour
{
    public GameObject grid;
    public GameObject rankCellPrefab;
    public UILabel playerRankLabel;
    public UILabel playerScoreLabel;
    public GameObject getRewardButton;
    public GameObject enterGameButton;
    public UIQWGrid _grid;
    public UIQWScrollView scrollView;
    /// <summary>
    /// Must match the type passed to updateRankUI; AthleticPanel requests 0 for yesterday's ranking
    /// and 1 for the current one.
    /// </summary>
    public int rankType;

    /// <summary>
    /// Cell objects kept across updates; after each update only the first rankList.Count of them
    /// are active.
    /// </summary>
    protected List<GameObject> rankCellList = new List<GameObject>();
	public int maxRank = 20;

    protected List<FishStructs.NewRankInfoVip> _rankList = new List<FishStructs.NewRankInfoVip>();

    void Start()
    {
        delegateEvent();
        // Start runs after Awake, so scrollView has already been looked up here.
        scrollView.movement = UIScrollView.Movement.Vertical;
    }

    /// <summary>
    /// 注册委托
    /// </summary>
    public virtual void delegateEvent()
    {

        Singleton<AthleticManager>.instance.OnGetRankList += updateRankUI;

    }

    void Awake()
    {
        if (getRewardButton != null)
        {
            UIEventListener.Get(getRewardButton).onClick = delegate (GameObject go) { onButtonClick(); };
        }
        if (enterGameButton != null)
        {
            UIEventListener.Get(enterGameButton).onClick = delegate (GameObject go) { onButtonClick(); };
        }
        // The grid and scroll view are found by child path, which replaces any values set in the
        // inspector.
        _grid = this.transform.Find("Scroll View/Grid").GetComponent<UIQWGrid>();
        if (_grid != null)
        {
            _grid.cellObejct = rankCellPrefab;
        }
        scrollView = this.transform.Find("Scroll View").GetComponent<UIQWScrollView>();
    }

    public void updateRankUI(int type, List<FishStructs.NewRankInfoVip> rankList, int playerRank, long playerScore, int isRewardAccepted)
    {
        // Every rank view receives every list, so each one ignores lists of other types.
        if (type != rankType)
        {
            return;
        }
        WaitWindow.instance.hide();
        _rankList.Clear();
        _rankList = rankList;
        int lastCount = rankCellList.Count;
		int sourceCount = _rankList.Count;

        int i = 0;
        for (int j = _rankList.Count; i < j; i++)
        {

            UICell cell = null;
            GameObject go = null;
            // Cells are reused in order. With 5 cells and 7 rows, rows 0-4 reuse them and two new
            // children are added; with 3 rows, cells 3 and 4 are hidden below.
            if (i < lastCount)
            {
                go = rankCellList[i];
                rankCellList[i].SetActive(true);
            }
            else
            {

                go = NGUITools.AddChild(grid);
                go.name = "rank" + i;
                go.transform.localPosition = Vector3.zero;
                rankCellList.Add(go);
            }

            cell = go.GetComponent<UICell>();
            if (cell == null)
            {
                cell = go.AddComponent<UICell>();
            }

            // Each cell gets its own copy of the five row fields.
            FishStructs.NewRankInfoVip data = new FishStructs.NewRankInfoVip();
            data.nick = rankList[i].nick;
            data.rank = rankList[i].rank;
            data.score = rankList[i].score;
            data.uin = rankList[i].uin;
			data.vip = rankList[i].vip;

            cell.data = data;
            cell.theGrid = _grid;
            RankCell rankCell = go.GetComponentInChildren<RankCell>();
            if (rankCell != null)
            {
                rankCell.initData();
            }
        }
        // Falls back to the grid object's component if the path lookup found none.
        if (_grid == null)
        {
            _grid = grid.GetComponent<UIQWGrid>();
        }
        _grid.Reposition();
        for (int j = i; j < lastCount; j++)
        {
            rankCellList[j].SetActive(false);
        }
        scrollView.ResetPosition();
        scrollView.delayShow();
        setPlayerRank(playerRank, playerScore);
        if (rankType == 0)
        {
            setButtonEnable(isRewardAccepted, playerRank);
        }

    }

    /// <summary>
    /// 更新按钮
    /// </summary>
    /// <param name="isRewardAccepted"></param>
    /// <param name="rank"></param>
    private void setButtonEnable(int isRewardAccepted, int rank)
    {
        if (getRewardButton == null)
        {
            return;
        }
        // Ranks 1 to 20 show the button; if the reward was already accepted, the button stays
        // visible but unclickable with the claimed text.
        if (rank > 0 && rank <= 20)
        {
            getRewardButton.SetActive(true);
            getRewardButton.transform.Find("Label").GetComponent<UILabel>().text = LanguageMgr.getValue(130092);
            getRewardButton.GetComponent<Collider>().enabled = true;
            if(isRewardAccepted!=0)
            {
                getRewardButton.GetComponent<Collider>().enabled = false;
                getRewardButton.transform.Find("Label").GetComponent<UILabel>().text = LanguageMgr.getValue(130093);
            }
        }else
        {
            getRewardButton.SetActive(false);
        }
    }

    private void onButtonClick()
    {
        if (rankType == 0)
        {
            Singleton<AthleticManager>.instance.reqAcceptReward();
            // The button is disabled at once, before any reply to the claim request arrives.
            getRewardButton.GetComponent<Collider>().enabled = false;
            getRewardButton.transform.Find("Label").GetComponent<UILabel>().text = LanguageMgr.getValue(130093);
        }else if (rankType == 1)
        {
			// The panel's roomData.note is read as the ID of the room to enter; when it is 0,
			// nothing happens.
			uint roomId = (uint)AthleticPanel.instance.roomData.note;
			if (roomId != 0) {
				RoomData roomData=Singleton<DataManager> .instance.getRoom (((int)roomId));
				// One specific room ID opens the table list instead of entering a game directly.
				if (roomData.roomID == 16781315L) {
					Singleton<RoomManager>.instance.reqTableList ((uint)roomData.roomID);
					TablePanel.instance.RoomId = (uint)roomData.roomID;
					TablePanel.instance.Show (true);
				} else
					Singleton<SceneManager>.instance.reqEnterGame (roomId);
			}
        }
    }

    public void setPlayerRank(int rank, long score)
    {
        playerRankLabel.text = rank.ToString();
		playerScoreLabel.text = score.ToString();
    }


}
