/*
 * Shows the PVP result window. showMessage fills the score, cost and rank labels and starts a
 * ten-second auto-close countdown that Update redraws every frame. When the countdown runs out, or
 * the exit button is pressed, the window hides and the game is left; play-again also re-requests
 * the same room. Starting a game hides the window and cancels the countdown. A separate text label
 * shown by showText hides itself after showTime seconds.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// PVP上显示的结算界面
/// </summary>
public class GameResultWin : MonoBehaviour
{
    public static GameResultWin instance;
    GameObject window;

    /// <summary>
    /// Seconds the result window stays open before the game is left automatically.
    /// </summary>
    const float COUNT_TIME = 10f;

    UILabel textLabel;

    //fish
    UILabel _baseScoreLabel;
    UILabel _plusScoreLabel;
    UILabel _totalScoreLabel;

    UILabel _countTimeLabel;

    UISprite _conditionSprite;
    UILabel _conditionLabel;
    UILabel _rankLabel;

    GameObject _btnPlayAgain;
    GameObject _btnExit;
    //还剩几秒，关闭结算界面
    float _closeCountdown = 0f;
    bool _isCloseCountdown = false;
    long _startTime;

    float showTime = 5f;

    StringBuilder sbTime = new StringBuilder();

    void Start()
    {
        SceneManager.instance.OnStartGame += startGame;
    }

    void OnDestroy()
    {
        SceneManager.instance.OnStartGame -= startGame;
    }

    void Awake()
    {
        instance = this;
        window = transform.Find("Window").gameObject;
        textLabel = transform.Find("TextLabel").GetComponent<UILabel>();

        _baseScoreLabel = transform.Find("Window/Message/LabelMessage1").GetComponent<UILabel>();
        _plusScoreLabel = transform.Find("Window/Message/LabelMessage2").GetComponent<UILabel>();
        _totalScoreLabel = transform.Find("Window/Message/LabelMessage3").GetComponent<UILabel>();

        _conditionLabel = transform.Find("Window/ConditionLabel").GetComponent<UILabel>();
        _conditionSprite = transform.Find("Window/ConditionLabel/Sprite").GetComponent<UISprite>();
        _rankLabel = transform.Find("Window/RankLabel").GetComponent<UILabel>();

        _countTimeLabel = transform.Find("Window/TimeLabel").GetComponent<UILabel>();

        _btnExit = transform.Find("Window/ExitBtn").gameObject;
        _btnPlayAgain = transform.Find("Window/PlayAgainBtn").gameObject;

        UIEventListener.Get(_btnExit).onClick = (GameObject go) => 
        {
            onExitButtonClick();
        };
        UIEventListener.Get(_btnPlayAgain).onClick = (GameObject go) => 
        {
            _onPlayAgainClick();
        };
    }

    void Update()
    {
        if (_isCloseCountdown)
        {
            // Remaining seconds: the elapsed time since showMessage comes from
            // QwHelp.getTimeByTicket applied to the tick difference.
            _closeCountdown = COUNT_TIME - QwHelp.getTimeByTicket(System.DateTime.Now.Ticks - _startTime);
            if (_closeCountdown <= 0)
            {
                _isCloseCountdown = false;
                // The countdown label below is still written once more on this final frame.
                Show(false);
                SceneManager.instance.leaveGame();
            }
            sbTime.Length = 0;
            // Rounded up, so 3.2 s remaining shows as 4.
            sbTime.Append(Math.Ceiling(_closeCountdown));
            sbTime.Append(LanguageMgr.getValue(150004));
            _countTimeLabel.text = sbTime.ToString();
        }
    }

    /// <summary>
    /// 显示战斗结算界面中方的文本
    /// </summary>
    /// <param name="text"></param>
    public void showText(string text)
    {
        textLabel.gameObject.SetActive(true);
        textLabel.text = text;
        // The coroutine is started by name so that stopShowText can stop it with the same name.
        StartCoroutine("hideTextLabel");
    }

    IEnumerator hideTextLabel()
    {
        yield return new WaitForSeconds(showTime);
        textLabel.gameObject.SetActive(false);
    }

    void stopShowText()
    {
        StopCoroutine("hideTextLabel");
        textLabel.gameObject.SetActive(false);
    }


    void Show(bool bShow)
    {
        window.SetActive(bShow);
    }

    void onExitButtonClick()
    {
        SceneManager.instance.leaveGame();
        Show(false);
        _isCloseCountdown = false;
    }

    IEnumerator closeWin()
    {
        yield return new WaitForSeconds(showTime);
        Show(false);
    }

    /// <summary>
    /// 显示获奖信息
    /// </summary>
    /// <param name="info"></param>
    public void showMessage(FishStructs.LeaveCompetRespone info)
    {
        // The start time and flag are set here, so the auto-close countdown restarts with every
        // result message.
        _startTime = System.DateTime.Now.Ticks;
        _isCloseCountdown = true;
        Show(true);
        //Note:显示战斗结算界面左方的战斗结算积分
        _setLabels(info);
        _setCondition(info.costType, info.costNum);
    }

    /// <summary>
    /// 结算积分信息
    /// </summary>
    /// <param name="info"></param>
    private void _setLabels(FishStructs.LeaveCompetRespone info)
    {
        _baseScoreLabel.text = info.baseScore.ToString();
        _plusScoreLabel.text = info.plusScore.ToString();
        // The total is computed here as base plus bonus, not read from the response.
        _totalScoreLabel.text = (info.baseScore + info.plusScore).ToString();
        _rankLabel.text = LanguageMgr.getValue(150005) + info.rank.ToString(); 
    }

    /// <summary>
    /// 条件
    /// </summary>
    /// <param name="costType"></param>
    /// <param name="num"></param>
    private void _setCondition(int costType, uint num)
    {
        //1钻石，2金币，3奖券
        if (costType == 2)
        {
            _conditionSprite.spriteName = "Icon_Gold";
        }
        else if (costType == 3)
        {
            _conditionSprite.spriteName = "Icon_Lottery";
        }
        else if (costType == 1)
        {
            _conditionSprite.spriteName = "Icon_Diamonds";
        }
        // Other cost types keep the previous sprite, but the amount is written in every case.
        _conditionLabel.text = num.ToString();
    }

    private void _onPlayAgainClick()
    {
        // The countdown stops and the window hides before the room check, so a null roomData
        // leaves the player in the game with the window closed.
        _isCloseCountdown = false;
        Show(false);
        RoomData roomData = SceneManager.instance.roomData;
        if (roomData == null)
        {
            Debug.LogError("Room data null");
            return;
        }
        // Leaves through both SceneManager and GameController, then requests entry to the room id
        // read above.
        SceneManager.instance.leaveGame();
        GameController.Instance.Leave();
        SceneManager.instance.reqEnterGame((uint)roomData.roomID);
    }

    /// <summary>
    /// Any game start cancels a pending auto-leave left over from a previous result.
    /// </summary>
    void startGame(int type)
    {
        Show(false);
        _isCloseCountdown = false;
    }
}
