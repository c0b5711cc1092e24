/*
 * Tracks the app's top-level state and the hall sub-screen state, and routes the Escape key. Each
 * frame it updates AccountInfoManager. Unless escape is disabled or the state is still INIT,
 * Escape leaves the game when a scene is active and otherwise goes to GameEscape. In the hall,
 * GameEscape raises OnExit or, with no subscribers, asks for confirmation before reporting E001
 * and quitting. Other code drives the states through the Set methods.
 */
using UnityEngine;

public class MainApp : MonoBehaviour
{
    public delegate void OnExitGameEvent();

    private int gamestate;
    private int hallsubstate;
    private static MainApp instance;

    public bool enableEscape = true;

    public event OnExitGameEvent OnExit;

    public static MainApp Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;

        gamestate = (int)GAME_STATE.GAME_STATE_INIT;
    }

    // Update is called once per frame
    void Update()
    {
        // The verify-code countdowns run on while the account widgets are closed.
        Singleton<AccountInfoManager>.instance.Update();
        if (!enableEscape)
        {
            return;
        }

        // Escape is ignored until something moves the state out of INIT through SetGameState.
        if (gamestate != (int)GAME_STATE.GAME_STATE_INIT)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Being in a scene takes priority over the stored game state.
                if (Singleton<SceneManager>.instance.isInScene())
                {
                    GameWindow.Instance.LeaveGame();
                }
                else
                {
                    //按下escape
                    GameEscape();
                }
            }
        }
    }

    /// <summary>
    ///  大厅子界面的escape事件
    /// </summary>
    public void HallSubEscape()
    {
		// An open payment panel takes the escape press first. The sub-screen state is left
		// unchanged.
		if (PinppPayChannel.instance != null && PinppPayChannel.instance.PanelActive)
		{
			PinppPayChannel.instance.showPanel(false);
			return;
		}
	
        // The SELECTNUM sub-screen keeps the escape press without leaving the sub-screen.
        if (hallsubstate == (int)HallSubState.HALL_SUB_UI_SELECTNUM)
        {
            return;
        }

        // Leaving any other sub-screen returns the app to the hall state.
        hallsubstate = (int)HallSubState.HALL_SUB_NULL;

        gamestate = (int)GAME_STATE.GAME_STATE_HALL;
    }

    /// <summary>
    /// escape事件
    /// </summary>
    public void GameEscape()
    {
        switch (gamestate)
        {
            case (int)GAME_STATE.GAME_STATE_HALL:
                {
                    // Any OnExit subscriber replaces the built-in quit confirmation completely.
                    if (OnExit != null)
                    {
                        OnExit();
                    }
                    else
                    {
                        // exitGame runs only if the player confirms the yes/no dialog.
                        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130001), NotifyType.yesNo, exitGame, true);
                    }

                    break;
                }
            case (int)GAME_STATE.GAME_STATE_GAMESENCE:
                {
                    //在游戏场中的逻辑
                    GameWindow.Instance.LeaveGame();

                    break;
                }
            default:
                break;
        }
    }

    void exitGame()
    {
        // The E001 report is sent before Application.Quit.
        string actId = "E001";
        string actString = string.Empty;
        UserOperator.sendOparation(actId, actString);


        Application.Quit();
    }

    /// <summary>
    /// 设置游戏状态
    /// </summary>
    public void SetGameState(int state)
    {
        gamestate = state;
    }

    /// <summary>
    /// 获取游戏状态
    /// </summary>
    public int GetGameState()
    {
        return gamestate;
    }

    /// <summary>
    /// 设置大厅子界面状态
    /// </summary>
    public void SetHallSubState(int state)
    {
        hallsubstate = state;
    }

    /// <summary>
    /// 获取大厅子界面状态
    /// </summary>
    public int GetHallSubState()
    {
        return hallsubstate;
    }
}
