/*
 * Window holding the daily task list and the ActiveReward strip. updateTaskUI, called from
 * DailyTaskManager, shows the window. On its first call it creates a DailyTaskCell for each
 * non-liveness task, keyed by task id, and sets up the reward icons from the configured liveness
 * tasks. Later calls reuse cells by id. It then passes the full server list to
 * ActiveReward.setRewardStatus and relayouts the grid. The panel also owns the notify badge and
 * the reward-accept popup used by DailyTaskManager and ActiveReward.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 活动页面窗口
/// </summary>
public class DailyTaskPanel : MonoBehaviour
{
	/// <summary>
	/// static 活动页面
	/// </summary>
    public static DailyTaskPanel instance;

    private GameObject window;

    private GameObject _closeButton;

    private ShowAnimation animScript;
    /// <summary>
    /// 活动任务初始化
    /// </summary>
    private bool _isTaskInit = false;

    public GameObject taskCell;
    /// <summary>
    /// 任务列表的UiGrid
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 任务列表的滚动条
    /// </summary>
    public UIScrollView scrollView;
    /// <summary>
    /// 通知
    /// </summary>
    public GameObject rewardNotify;

    private ActiveReward activeRewardScrpt;

    /// <summary>
    /// 奖励窗口
    /// </summary>
    public GameObject rewardWin;
    /// <summary>
    /// 奖励金币文本
    /// </summary>
    public UILabel rewardGoldLabel;
    /// <summary>
    /// 确认按钮
    /// </summary>
    public GameObject sureButton;
    /// <summary>
    /// 记录总活跃度list
    /// </summary>
    private List<TaskData> _activeTaskList = new List<TaskData>();
    /// <summary>
    /// 记录任务列表
    /// </summary>
    private Dictionary<uint, DailyTaskCell> _dictTask = new Dictionary<uint,DailyTaskCell>();

    void Awake()
    {
        instance = this;
        window = transform.Find("Window").gameObject;
        _closeButton = transform.Find("Window/BtnClose").gameObject;
        animScript = window.GetComponent<ShowAnimation>();
        activeRewardScrpt = transform.Find("Window/Reward").GetComponent<ActiveReward>();
        UIEventListener.Get(_closeButton).onClick = go =>
            {
                Show(false);
            };
        UIEventListener.Get(sureButton).onClick = go =>
            {
                closeRewardAcceptWin();
            };
    }

    void Start()
    {
        EventSystem.register((int)AllEvent.LogOut, onLogout);
    }

    void OnDestroy()
    {
        EventSystem.unregEvent((int)AllEvent.LogOut, onLogout);
    }

    private void onLogout(int id,object parm)
    {
        showRewardNotify(false);
    }

    /// <summary>
    /// 控制活动页面显示与隐藏
    /// </summary>
    /// <param name="bShow"></param>
    public void Show( bool bShow )
    {
        // Re-fetched in case Show runs while the cached component is null.
        if (animScript == null)
        {
            animScript = window.GetComponent<ShowAnimation>();
        }
        animScript.Show(bShow);

		// Hiding resets the hall sub-state and returns to the Hall window; showing closes any
		// reward popup left open.
		if (!bShow)
		{
			MainApp.Instance.SetHallSubState(HallSubState.None);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
		}
        else
        {
            rewardWin.SetActive(false);    
        }
    }
    /// <summary>
    /// 更新活动页面数据
    /// </summary>
    /// <param name="taskList"></param>
    public void updateTaskUI(List<FishStructs.TaskInfo> taskList)
    {
        Show(true);

        int count = taskList.Count;
        int index = 0;

        for (int i = 0; i < count; i++)
        {
            TaskData taskData = Singleton<DataManager>.instance.getTask((int)taskList[i].task_id);
            if (taskData.targetType != (int)TaskType.ACTIVED)
            {
                // Liveness tasks get no cell; they are represented only by ActiveReward icons.
                if (!_isTaskInit)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, taskCell);
                    DailyTaskCell taskCellScrpt = go.GetComponent<DailyTaskCell>();

                    // Add throws on a repeated task id within the first list.
                    _dictTask.Add(taskList[i].task_id, taskCellScrpt);
                    taskCellScrpt.updateUI(taskList[i]);   
                }
                else
                {
                    // Later lists must contain only ids seen on the first call; an unseen id
                    // throws KeyNotFoundException.
                    _dictTask[taskList[i].task_id].updateUI(taskList[i]);
                }
            }
        }

        if (!_isTaskInit)
        {
            // Called only once because initRewardIcon adds to a dictionary and rewires handlers.
            activeRewardScrpt.initRewardIcon(getActiveTaskList());
        }
        _isTaskInit = true;

        // Runs after initRewardIcon, so maxActive is set before the slider is scaled.
        activeRewardScrpt.setRewardStatus(taskList);
        grid.repositionNow = true;
        scrollView.ResetPosition();
    }

    private List<TaskData> getActiveTaskList()
    {
        // Cached after the first non-empty scan; if the config has no liveness tasks, every call
        // scans again.
        if(_activeTaskList.Count>0)
        {
            return _activeTaskList;
        }

        List<TaskData> allTask = Singleton<DataManager>.instance.getAllTask();
        for(int i=0;i<allTask.Count;i++)
        {
            if (allTask[i].targetType == (int)TaskType.ACTIVED)
                _activeTaskList.Add(allTask[i]);
        }
        return _activeTaskList;
    }

    private List<TaskData> getDailyTaskList()
    {
        List<TaskData> tasks = new List<TaskData>();
        List<TaskData> allTask = Singleton<DataManager>.instance.getAllTask();
        for (int i = 0; i < allTask.Count; i++)
        {
            if (allTask[i].type == (int)TaskType.ACTIVED && allTask[i].targetType != (int)TaskType.ACTIVED)
                tasks.Add(allTask[i]);
        }
        return tasks;
    }
    /// <summary>
    /// 显示通知
    /// </summary>
    /// <param name="bShow"></param>
    public void showRewardNotify(bool bShow)
    {
        rewardNotify.SetActive(bShow);
    }
    /// <summary>
    /// 显示奖励窗口
    /// </summary>
    /// <param name="gold"></param>
    public void showRewardAcceptWin(string gold)
    {
        rewardWin.SetActive(true);
        rewardGoldLabel.text = gold;
    }

    private void closeRewardAcceptWin()
    {
        rewardWin.SetActive(false);
    }

}
