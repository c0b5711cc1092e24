/*
 * In-game info panel for PvP and joy-match rooms, showing the room title, top-rank rows, the
 * player's score with any VIP bonus, best score and rank, and a countdown. Handlers subscribed in
 * Start, and removed in OnDestroy, feed it from PvpManager, JoyManager and SceneManager events.
 * Show picks a compact layout for the joy room and a full layout for other rooms. setGameLeftTime
 * or onJoyTime records the current tick count as the countdown origin, and Update then redraws the
 * remaining seconds each frame until time runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class PvpGameInfoPanel : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened panel.
    /// </summary>
    public static PvpGameInfoPanel instance;

    /// <summary>
    /// Seconds between the repeated joy rank requests started by repeatingInvakeJoyRank.
    /// </summary>
    const float REQUEST_RANK_TIME = 2f;
    GameObject window;
    UIGrid _grid;
    UILabel _playerRankLabel;
    GameObject _curScoreObj;
    UILabel _currentScoreLabel;
    UILabel _vipScoreLabel;
    UILabel _leftTimeLabel;
    UILabel _highestScoreLabel;
    UILabel _gameNameLabel;
    UISprite _bg;

    public List<UILabel> rankLabelList;
    public List<UILabel> scoreLabelList;
    public List<GameObject> rankCellBgList;
    public List<GameObject> vipList;
    public List<UISprite> rankBgList;

    GameObject _temp;

    /// <summary>
    /// Y positions of the current-score block: _posY1 for the compact joy layout, _posY2 for the
    /// full layout.
    /// </summary>
    float _posY1 = -48f;
    float _posY2 = 32f;
    /// <summary>
    /// Background heights that go with those layouts: 290 for compact and 376 for full.
    /// </summary>
    int _heigh1 = 290;
    int _heigt2 = 376;
    string strLayerName = "2DUI";

    StringBuilder sbScore = new StringBuilder();
    StringBuilder sbTime = new StringBuilder();

    /// <summary>
    /// Countdown origin in DateTime ticks, which are 100-nanosecond units.
    /// </summary>
    long _gameStartTime;
    /// <summary>
    /// Whole seconds that remained at _gameStartTime.
    /// </summary>
    int _leftTime;
    float _time;
    /// <summary>
    /// Starts true, so Update does nothing until a left-time update arrives.
    /// </summary>
    bool _isStop = true;

    public int LeftTime
    {
        get
        {
            return _leftTime;
        }
        set
        {
            _leftTime = value;
        }
    }

    public bool IsCoundownStopped
    {
        get
        {
            return _isStop;
        }
        set
        {
            _isStop = value;
        }
    }

    /// <summary>
    /// Caches child widgets by fixed hierarchy paths, so the prefab must contain every one of these
    /// names; a missing child makes Find return null and the chained call throw.
    /// </summary>
    void Awake()
    {
        instance = this;
        window = transform.Find("window").gameObject;
        _grid = transform.Find("window/Grid").GetComponent<UIGrid>();
        _bg = transform.Find("window/bg").GetComponent<UISprite>();
        _playerRankLabel = transform.Find("window/HighestScoreLabel/PlayerRankLabel").GetComponent<UILabel>();
        _currentScoreLabel = transform.Find("window/CurrentScore/CurrentScoreLabel").GetComponent<UILabel>();
        _curScoreObj = transform.Find("window/CurrentScore").gameObject;
        _vipScoreLabel = transform.Find("window/CurrentScore/VipScoreLabel").GetComponent<UILabel>();
        _leftTimeLabel = transform.Find("window/LeftTimeLabel").GetComponent<UILabel>();
        _highestScoreLabel = transform.Find("window/HighestScoreLabel").GetComponent<UILabel>();
        _gameNameLabel = transform.Find("window/title/RoomNameLabel").GetComponent<UILabel>();
    }

	void Start ()
    {
        // Every subscription here has a matching removal in OnDestroy, so the managers stop
        // calling into the panel once it is destroyed.
        Singleton<PvpManager>.instance.OnPvpTopRank += onPvpTopThreeRank;
        Singleton<PvpManager>.instance.OnPvpInfo += onPvpInfo;
        JoyManager.instance.OnJoyRank += onJoyRank;
        JoyManager.instance.OnJoyLeftTime += onJoyTime;
        Singleton<SceneManager>.instance.OnLeaveGame += onLeaveGame;
        Singleton<SceneManager>.instance.OnStartGame += onGameStart;
        JoyManager.instance.OnJoyGameStart += onJoyGameStart;

        // A login goes through onLeaveGame, which hides the panel and blanks the score.
        EventSystem.register((int)Global.GameEvent.LOGIN, onLogin, 0);
    }

    void OnDestroy()
    {
        Singleton<PvpManager>.instance.OnPvpTopRank -= onPvpTopThreeRank;
        Singleton<PvpManager>.instance.OnPvpInfo -= onPvpInfo;
        JoyManager.instance.OnJoyRank -= onJoyRank;
        JoyManager.instance.OnJoyLeftTime -= onJoyTime;
        Singleton<SceneManager>.instance.OnLeaveGame -= onLeaveGame;
        Singleton<SceneManager>.instance.OnStartGame -= onGameStart;
        JoyManager.instance.OnJoyGameStart -= onJoyGameStart;

        EventSystem.unregEvent((int)Global.GameEvent.LOGIN, onLogin, 0);
    }

    void Update()
    {
        if (!_isStop)
        {
            // Elapsed seconds since the origin; for example, 25,000,000 ticks give 2.5.
            _time = getTimeByTicket(System.DateTime.Now.Ticks - _gameStartTime);
            if (_time < LeftTime)
            {

                // Adding 0.99 before truncating rounds the remaining time up for display: 60 left
                // with 2.5 elapsed gives 57.5 + 0.99 = 58.49, which shows as 58.
                setLeftTime((int)(_leftTime - _time + 0.99f));
            }
            else
            {
                // When elapsed time reaches the budget, the countdown stops and the label keeps
                // its last value.
                _isStop = true;
                Debug.Log("Leave Game(Joy Game)");
            }
        }
    }

    void onJoyGameStart(int type)
    {
        // The type argument is ignored, and Show(true) runs only while the window is hidden.
        if (!window.activeInHierarchy)
        {
            Show(true);
        }
    }

    public void onPvpInfo(FishStructs.UserCompetInfoRespone info)
    {
        setPlayerRank(info.rank, info.maxScore);
    }

    public void Show(bool bShow)
    {
        window.SetActive(bShow);
        // Hiding stops the countdown, blanks the rank rows and cancels the repeating rank request.
        if(!bShow)
        {
            _isStop = true;
            clearPanel();
            stopInvakeRequestJoyRank();
        }
        else
        {
            // The joy room is recognised by its id matching JoyManager's normal room id. It starts
            // rank polling and takes its title from the signed-up room's data, and it uses the
            // compact layout with no best score or rank.
            if (Singleton<SceneManager>.instance.roomData.roomID == JoyManager.instance.normalRoomId)
            {
                repeatingInvakeJoyRank();
                var roomData = Singleton<DataManager>.instance.getRoom((int)JoyManager.instance.signRoom);
                _gameNameLabel.text = roomData.roomName;
                _highestScoreLabel.gameObject.SetActive(false);
                _playerRankLabel.gameObject.SetActive(false);
                _bg.height = _heigh1;
                _curScoreObj.transform.localPosition = new Vector3(_curScoreObj.transform.localPosition.x, _posY1, 0);
            }
            else
            {
                // Other rooms show their own name and the full layout, with best score and rank
                // visible.
                _gameNameLabel.text = Singleton<SceneManager>.instance.roomData.roomName;
                _highestScoreLabel.gameObject.SetActive(true);
                _playerRankLabel.gameObject.SetActive(true);
                _curScoreObj.transform.localPosition = new Vector3(_curScoreObj.transform.localPosition.x, _posY2, 0);
                _bg.height = _heigt2;
            }
        }
    }

    public void setHigestScore(uint rank, uint score)
    {
        _highestScoreLabel.text = score.ToString();
        _playerRankLabel.text = rank.ToString();
    }

    /// <summary>
    /// vipList, scoreLabelList and rankBgList must each hold at least as many entries as
    /// rankLabelList.
    /// </summary>
    void clearPanel()
    {
        for(int i=0;i<rankLabelList.Count;i++)
        {
            rankLabelList[i].text = string.Empty;
            scoreLabelList[i].text = string.Empty;
            vipList[i].SetActive(false);
            rankBgList[i].spriteName = "Input3";
        }
    }

    public void onJoyRank(List<FishStructs.NewRankInfoVip> rankList)
    {
        // Joy rank pushes are applied only while the current room is the joy room.
        if (Singleton<SceneManager>.instance.roomData.roomID == JoyManager.instance.normalRoomId)
        {
            setJoyRankLabel(rankList);
        }
    }

    public void onPvpTopThreeRank(List<FishStructs.NewRankInfoVip> rankList)
    {
        setRankLabel(rankList);
    }

    void onJoyTime(float leftTime)
    {
        // Restarts the countdown from now with the new budget, truncating any fractional seconds.
        _isStop = false;
        _leftTime = (int)leftTime;
        _gameStartTime = System.DateTime.Now.Ticks;
    }

    public void setPlayerScore(uint score)
    {
        // Non-VIP players get a fixed localized bonus text and the raw score.
        if (Global.userInfo.vip > 0)
        {
            // Without room data it returns before touching either label, so both keep their
            // previous text.
            if(Singleton<SceneManager>.instance.roomData == null)
                return;

            StringBuilder s = new StringBuilder();
            VipData vipData = Singleton<DataManager>.instance.getVip((int)Global.userInfo.vip);
            uint currentScore = 0;
            uint addScore = 0;

            // Match rooms (roomFlag 1) receive the base score and add the bonus, rounded to
            // nearest: with vipMatchPlus 20, a score of 1000 shows 1000 with a bonus of 200. Other
            // rooms receive a total that already includes the bonus and split it back by dividing
            // by 1 + vipMatchPlus/100, so 1200 gives roughly 1000 base and 200 bonus, with the
            // cast truncating the base.
            if(Singleton<SceneManager>.instance.roomData.roomFlag == 1) //如果是比赛场
            {
                //加分分数
                addScore = (uint)(score * vipData.vipMatchPlus * 0.01f + 0.5f);
                //显示的分数
                currentScore = score;
            }
            else//如果不是比赛场
            {
                //正常分数
                currentScore = (uint)(score / (vipData.vipMatchPlus * 0.01f + 1));
                //加分分数
                addScore = score - currentScore;
            }

            // The bonus label is the localized prefix followed by the bonus number.
            s.Append(LanguageMgr.getValue(150017));
            s.Append(addScore.ToString());
            _vipScoreLabel.text = s.ToString();
            _currentScoreLabel.text = currentScore.ToString();
        }
        else
        {
            _vipScoreLabel.text = LanguageMgr.getValue(150018);
            _currentScoreLabel.text = score.ToString();
        }
    }
    
    public void setRankLabel(List<FishStructs.NewRankInfoVip> rankList)
    {
        // Fills at most rankLabelList.Count rows; list entries beyond that are ignored.
        for (int i = 0; i < rankList.Count; i++)
        {
            if (i < rankLabelList.Count)
            {
                rankLabelList[i].enabled = true;
                scoreLabelList[i].enabled = true;
                rankLabelList[i].text = rankList[i].rank.ToString();
                scoreLabelList[i].text = rankList[i].score.ToString();

                // The current user's row gets the Input4 background and all other rows get Input3.
                if (rankList[i].uin == Global.userInfo.uin)
                {
                    rankBgList[i].spriteName = "Input4";
                }
                else
                {
                    rankBgList[i].spriteName = "Input3";
                }
                if (rankList[i].vip > 0)
                {
                    vipList[i].SetActive(true);
                }
                else
                {
                    vipList[i].SetActive(false);
                }
            }
        }
        // This loop does not run when the received list is at least as long as the rows.
        for (int i = rankList.Count; i < rankLabelList.Count; i++)          //没收到数据。把label 置空
        {
            rankLabelList[i].enabled = false;
            scoreLabelList[i].enabled = false;
            vipList[i].SetActive(false);
            rankBgList[i].spriteName = "Input3";
        }
    }

    public void setJoyRankLabel(List<FishStructs.NewRankInfoVip> rankList)
    {
        // A rank push opens a hidden panel, and in the joy room that also starts rank polling.
        if (!window.activeInHierarchy)
        {
            Show(true);
        }

        FishStructs.NewRankInfoVip rankInfo = null;
        for (int i = 0; i < rankList.Count; i++)
        {
            if (i < rankLabelList.Count)
            {
                rankLabelList[i].enabled = true;
                scoreLabelList[i].enabled = true;
                rankLabelList[i].text = rankList[i].rank.ToString();
                scoreLabelList[i].text = rankList[i].score.ToString();

                if (rankList[i].uin == Global.userInfo.uin)
                {
                    rankBgList[i].spriteName = "Input4";
                }
                else
                {
                    rankBgList[i].spriteName = "Input3";
                }
                if (rankList[i].vip > 0)
                {
                    vipList[i].SetActive(true);
                }
                else
                {
                    vipList[i].SetActive(false);
                }
            }
            // The user's own entry is searched across the whole list, including entries past the
            // visible rows.
            if (rankList[i].uin == Global.userInfo.uin)
            {
                rankInfo = rankList[i];
            }
        }
        for (int i = rankList.Count; i < rankLabelList.Count; i++)
        {
            rankLabelList[i].enabled = false;
            scoreLabelList[i].enabled = false;
            vipList[i].SetActive(false);
            rankBgList[i].spriteName = "Input3";
        }

        // When the user is absent, the last entry's rank and score are used as the player's. An
        // empty list logs an error and leaves the score labels untouched.
        if (rankInfo == null)
        {
            if (rankList.Count > 0)
            {
                rankInfo = rankList[rankList.Count - 1];
            }
            else
            {
                DebugProcess.addError("没有获取到自己的排名");
                return;
            }
        }

        // Reapplies the compact layout before the score is written.
        setJoySelfRank(rankInfo.rank);
        setPlayerScore((uint)rankInfo.score);
    }

    
    void setJoySelfRank(long rank)
    {
        _highestScoreLabel.gameObject.SetActive(false);
        _playerRankLabel.gameObject.SetActive(false);

        _bg.height = _heigh1;
        _curScoreObj.transform.localPosition = new Vector3(_curScoreObj.transform.localPosition.x, _posY1, 0);
    }

    public void setPlayerRank(uint rank, uint score)
    {
        // Rank 0 means no rank, so the labels are disabled rather than deactivated and their
        // objects stay active.
        if (rank < 1)
        {
            _highestScoreLabel.enabled = false;
            _playerRankLabel.enabled = false;
        }
        else
        {
            _highestScoreLabel.enabled = true;
            _playerRankLabel.enabled = true;
            _highestScoreLabel.text = score.ToString();
            _playerRankLabel.text = rank.ToString();
        }
    }

    /// <summary>
    /// Opens the panel if needed, then restarts the countdown with the given seconds.
    /// </summary>
    public void setGameLeftTime(uint time)
    {
        if (!window.activeInHierarchy)
        {
            Show(true);
        }
        _isStop = false;
        _leftTime = (int)time;
        _gameStartTime = System.DateTime.Now.Ticks;
    }

    void setLeftTime(int leftTime)
    {
        sbTime.Length = 0;
        // Empties and reuses the shared builder, then fills the localized format with the
        // countdown text that QwCountdown builds from the remaining seconds.
        sbTime.AppendFormat(LanguageMgr.getValue(130448), QwCountdown.TimeCountdown(leftTime));
        _leftTimeLabel.text = sbTime.ToString();
    }

    float getTimeByTicket(long time)
    {
        // Ticks are 100-nanosecond units, so multiplying by 1e-7 gives seconds.
        return time * 1.0f * 0.0000001f;
    }

    public void repeatingInvakeJoyRank() 
    {
        // Polling starts only while the joy game status is BEGIN; the first request goes out at
        // once and then repeats every REQUEST_RANK_TIME seconds.
        if (JoyManager.instance.joyGameStatus == (int)JoyGameStatus.JOY_GAME_STATUS_BEGIN)
        {
            // The method is invoked by name, so this string must match requestJoyRank and the name
            // passed to CancelInvoke.
            InvokeRepeating("requestJoyRank", 0, REQUEST_RANK_TIME);
        }
    }

    void requestJoyRank()
    {
        JoyManager.instance.requestJoyRank();
    }

    public void stopInvakeRequestJoyRank()
    {
        CancelInvoke("requestJoyRank");
    }

    void onDisconnect()
    {
        Show(false);
    }

    void onLogin(int id, object parm)
    {
        onLeaveGame();
    }

    void onLeaveGame()
    {
        // Show(false) leaves the current score text alone, so it is cleared here.
        Show(false);
        _currentScoreLabel.text = string.Empty;
    }

    void onGameStart(int gameType)
    {
        // Only the fish scene resets the score to 0 through setPlayerScore, so VIP players see a
        // zero bonus, and it refreshes the title.
        if (gameType == (int)SceneAniType.SceneFish)
        {
            setPlayerScore(0);
            _gameNameLabel.text = Singleton<SceneManager>.instance.roomData.roomName;
        }
    }

}
